/*
 * Contract to animate a transform in or out, then invoke either the complete callback or the
 * interrupt callback.
 */
using System;
using UnityEngine;

public interface IUITransition {
	void TransitionIn(Transform toTransition, Action completeCallback, Action interruptCallback);

	void TransitionOut(Transform toTransition, Action completeCallback, Action interruptCallback);
}
