/*
 * Contract for a pointer that is told when the input module is enabled or disabled and when it
 * enters, hovers over, exits or clicks a target, and that reports its maximum distance, transform
 * and inner and outer radii.
 */
using UnityEngine;

public interface IGvrPointer {
	void OnInputModuleEnabled();

	void OnInputModuleDisabled();

	void OnPointerEnter(GameObject targetObject, Vector3 intersectionPosition, Ray intersectionRay, bool isInteractive);

	void OnPointerHover(GameObject targetObject, Vector3 intersectionPosition, Ray intersectionRay, bool isInteractive);

	void OnPointerExit(GameObject targetObject);

	void OnPointerClickDown();

	void OnPointerClickUp();

	float GetMaxPointerDistance();

	Transform GetPointerTransform();

	void GetPointerRadius(out float innerRadius, out float outerRadius);
}
