/// <summary>
/// Animation for the video cafe level
/// Please use this class even if your level doesn't require animation
/// </summary>
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives two characters, Lucy and the waiter, through Animator states, blend-shape mouth and eye
/// movement, and a walk between positions.
/// </summary>
public class CafeAnimationScript : AnimationScript
{
    public Animator animLucy;
    private SkinnedMeshRenderer lucyMesh;
    public GameObject lucyObject;
    /// <summary>
    /// Maps an action name to a blend shape index on lucyMesh. InitActions fills it and MoveMouth
    /// and MoveEye read it, so it must be filled before they run.
    /// </summary>
    private Dictionary<string, int> lucyActions;
    public Animator animWaiter;
    public GameObject waiterObject;
    private SkinnedMeshRenderer waiterMesh;
    private Dictionary<string, int> waiterActions;

    // Use this for initialization
    void Start ()
    {
        lucyMesh = this.lucyObject.GetComponentInChildren<SkinnedMeshRenderer>();
        waiterMesh = this.waiterObject.GetComponentInChildren<SkinnedMeshRenderer>();
        this.lucyActions = new Dictionary<string, int>();
        this.waiterActions = new Dictionary<string, int>();
        this.InitActions("Lucy");
        this.InitActions("Waiter");
        this.StartMoveEye("Lucy");
        this.StartMoveEye("Waiter");
    }

    // Update is called once per frame
    void Update ()
    {
    }

    /// <summary>
    /// Only the names Lucy and Waiter add entries. Calling this twice for one character throws,
    /// because Dictionary.Add rejects duplicate keys.
    /// </summary>
    private void InitActions(string character)
    {
        if (character == "Lucy")
        {
            this.lucyActions.Add("mouth", 0);
            this.lucyActions.Add("eye", 7);
        }
        else if (character == "Waiter")
        {
            this.waiterActions.Add("mouth", 1);
            this.waiterActions.Add("eye", 0);
        }
    }

    public void Animate(string character, string action)
    {
        if (character == "Lucy")
        {
            // Layer -1 with normalized time 0 restarts the named state from its beginning, and a
            // character matching neither name is ignored.
            this.animLucy.Play(action, -1, 0f);
        }
        if (character == "Waiter")
        {
            this.animWaiter.Play(action, -1, 0f);
        }
    }

    public void MoveWaiter(Vector3 newPosition, Vector3 newRotationBefore, Vector3 newRotationAfter)
    {
        this.StartCoroutine(this.MoveRepeatWaiter(newPosition, newRotationBefore, newRotationAfter));
    }

    public IEnumerator MoveRepeatWaiter(Vector3 newPosition, Vector3 newRotationBefore, Vector3 newRotationAfter)
    {
        float speed = 1f;
        Vector3 from = this.waiterObject.transform.localPosition;
        Vector3 to = newPosition;

        // This is the fraction of the path covered per fixed step, so the walk takes
        // distance/speed seconds. For 4.2 units at speed 1 and a 0.02 s fixed step, step is about
        // 0.0048 and the walk lasts about 210 steps, or 4.2 s. A zero distance makes step
        // infinite, and the loop ends after one pass.
        float step = (speed / (from - to).magnitude) * Time.fixedDeltaTime;
        float time = 0f;
        this.Animate("Waiter", "Walk");
        this.RotateWaiter(newRotationBefore);
        while (time <= 1.0f)
        {
            time += step;
            this.waiterObject.transform.localPosition = Vector3.Lerp(from, to, time);
            yield return new WaitForFixedUpdate();
        }
        // The final rotation and the Write animation apply only after arrival, and the position is
        // then pinned to the target.
        this.RotateWaiter(newRotationAfter);
        this.Animate("Waiter", "Write");
        this.waiterObject.transform.localPosition = to;
    }

    public void RotateWaiter(Vector3 newRotation)
    {
        this.waiterObject.transform.localRotation = Quaternion.Euler(newRotation.x, newRotation.y, newRotation.z);
    }

    public void StartMoveMouth(string character, float duration)
    {
        this.StartCoroutine(this.MoveMouth(character, duration));
    }

    private IEnumerator MoveMouth(string character, float duration)
    {
        float startTime = Time.fixedTime;
        // Time is checked only before each open-close cycle, so the mouth can keep moving up to
        // 0.6 s past duration.
        while (Time.fixedTime < startTime + duration)
        {
            float randomOpen = UnityEngine.Random.Range(0.1f, 0.3f);
            float randomClose = UnityEngine.Random.Range(0.1f, 0.3f);
            if (character == "Lucy")
            {
                // Mathf.Lerp(0, 400, 0.2) gives a weight of 80 while the mouth is open.
                this.lucyMesh.SetBlendShapeWeight(this.lucyActions["mouth"], Mathf.Lerp(0, 400f, 0.2f));
                yield return new WaitForSeconds(randomOpen);
                this.lucyMesh.SetBlendShapeWeight(this.lucyActions["mouth"], 0);
                yield return new WaitForSeconds(randomClose);
            }
            else if (character == "Waiter")
            {
                // Mathf.Lerp clamps its third argument to 1, so this weight is always 500.
                this.waiterMesh.SetBlendShapeWeight(this.waiterActions["mouth"], Mathf.Lerp(50f, 500f, 50f));
                yield return new WaitForSeconds(randomOpen);
                this.waiterMesh.SetBlendShapeWeight(this.waiterActions["mouth"], 0);
                yield return new WaitForSeconds(randomClose);
            }
        }
    }

    public void StartMoveEye(string character)
    {
        this.StartCoroutine(this.MoveEye(character));
    }

    private IEnumerator MoveEye(string character)
    {
        // Blinks for the component's whole lifetime: the eyes stay open (weight 0) for 1 to 4 s,
        // then close at weight 100 for 0.08 to 0.2 s.
        while (true)
        {
            float randomOpen = UnityEngine.Random.Range(1f, 4f);
            float randomClose = UnityEngine.Random.Range(0.08f, 0.2f);
            if (character == "Lucy")
            {
                this.lucyMesh.SetBlendShapeWeight(this.lucyActions["eye"], 0f);
                yield return new WaitForSeconds(randomOpen);
                this.lucyMesh.SetBlendShapeWeight(this.lucyActions["eye"], 100f);
                yield return new WaitForSeconds(randomClose);
            }
            else if (character == "Waiter")
            {
                this.waiterMesh.SetBlendShapeWeight(this.waiterActions["eye"], 0f);
                yield return new WaitForSeconds(randomOpen);
                this.waiterMesh.SetBlendShapeWeight(this.waiterActions["eye"], 100f);
                yield return new WaitForSeconds(randomClose);
            }
        }
    }

}
