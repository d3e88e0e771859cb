// Stand-in for iTween (a tweening library): MoveTo, a working replacement that moves the object
// to the point in a straight line over that many seconds of scaled time, as frames run.
using UnityEngine;

public class iTween : MonoBehaviour
{
    Vector3 from, to;
    float duration, elapsed;

    public static void MoveTo(GameObject target, Vector3 position, float time)
    {
        iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
        tween.from = target.transform.position;
        tween.to = position;
        tween.duration = time;
        tween.elapsed = 0;
        tween.enabled = true;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        transform.position = Vector3.Lerp(from, to, duration > 0 ? elapsed / duration : 1);
        if (elapsed >= duration)
            enabled = false;
    }
}
