/*
 * Moves this object's local position from where it stands to a target's local position over a
 * given duration, interpolating linearly each frame. The component enables itself on StartMove and
 * disables itself when the time runs out or the target disappears.
 */
using UnityEngine;

public class MoveToTarget : MonoBehaviour
{
    /// <summary> 移动目标 </summary>
    private Transform target;

    /// <summary> 移动起点 </summary>
    private Vector3 from;

    /// <summary> 移动时间 </summary>
    private float effectTime = 0.8f; 
    private float stime;
    
    public void StartMove(Transform t, float time)
    {
        // The start is captured at call time, so the move begins from the current spot even if
        // StartMove is called mid-move.
        from = this.transform.localPosition;
        target = t;
        stime = 0f;
        effectTime = time;
        this.enabled = true;
    }
    void Update()
    {
        // A destroyed or unset target stops the component instead of letting the interpolation
        // read a missing transform.
        if (target == null)
        {
            this.enabled = false;
            return;
        }
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, target.localPosition, 1);
        stime += Time.deltaTime;
        // Clamping keeps the ratio at or below 1, so the object never overshoots the target.
        if (stime > effectTime)
        {
            stime = effectTime;
        }
        // Example: with time 0.8, after 0.4 seconds a = 0.5 and the object sits halfway between
        // from and the target.
        float a = stime / effectTime;
        this.transform.localPosition = from * (1 - a) + target.localPosition * a;

        // After reaching the end, the component switches itself off so Update stops running until
        // StartMove is called again.
        if (stime >= effectTime)
        {
            stime = effectTime;
            this.enabled = false;
        }
    }  
}
