/*
 * Grows or shrinks its object from startSizeFactor to endSizeFactor times a base scale along a
 * smoothstep curve, after an optional delay. Pop uses either the inspector values or given ones.
 * runningPops counts the active coroutines so that overlapping pops share one base scale, and each
 * pop ends by setting the scale to base times endSizeFactor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoppingObject : MonoBehaviour {

    public bool popOnStart;
    public float startSizeFactor;
    public float poppingDelay;
    public float endSizeFactor = 1;
    public float animInSeconds = 1;
    private int runningPops;
    private Vector3 baseScale;

    // Use this for initialization
    void Start()
	{
        if(this.popOnStart)
        {
            this.Pop();
        }
	}

    public void Pop()
    {
        StartCoroutine(this.PopCoroutine(this.startSizeFactor, this.endSizeFactor, this.animInSeconds, this.poppingDelay));
    }

    public void Pop(float startSizeFactor, float endSizeFactor, float animInSeconds, float poppingDelay)
    {
        StartCoroutine(this.PopCoroutine(startSizeFactor, endSizeFactor, animInSeconds, poppingDelay));
    }

    private IEnumerator PopCoroutine(float startSizeFactor, float endSizeFactor, float animInSeconds, float poppingDelay)
    {
        // Captured when no other Pop runs, so a Pop started during another one keeps its base.
        if (this.runningPops++ == 0)
        {
            this.baseScale = this.transform.localScale;
        }
        Vector3 baseScale = this.baseScale;
        this.transform.localScale = baseScale * startSizeFactor;
        if (poppingDelay > 0)
        {
            yield return new WaitForSeconds(poppingDelay);
        }
        float currentSizeFactor = startSizeFactor;
        float startTime = Time.fixedTime;
        float endTime = startTime + animInSeconds;
        // If startSizeFactor is not below endSizeFactor, the loop is skipped and the scale jumps
        // to the end value. For example, Pop(0, 1, 1, d) reaches half the base scale 0.5 s after
        // its delay.
        while (currentSizeFactor < endSizeFactor)
        {
            float t = (Time.fixedTime - startTime) / animInSeconds;
            currentSizeFactor = Mathf.SmoothStep(startSizeFactor, endSizeFactor, t);
            this.transform.localScale = baseScale * currentSizeFactor;
            yield return new WaitForFixedUpdate();
        }
        this.transform.localScale = baseScale * endSizeFactor;
        this.runningPops--;
    }
	
	// Update is called once per frame
	void Update ()
	{
        // Pressing A replays the pop configured in the inspector.
        if(Input.GetKeyDown(KeyCode.A))
        {
            Pop();
        }
	}
}
