/*
 * Contract supplying page spacing, a page count, a page by index, and page removal.
 */
using UnityEngine;

public interface IPageProvider {
	float GetSpacing();

	int GetNumberOfPages();

	RectTransform ProvidePage(int index);

	void RemovePage(int index, RectTransform page);
}
