/*
 * Invokes Action at once and then every Interval seconds while counting is on. Counting begins in
 * Start and can be turned off and on again through StopTimer and StartTimer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Timer : MonoBehaviour
{
    [SerializeField]
    private float Interval = 1f;

    private bool isCounting = true;

    public UnityEvent Action;

    Coroutine timer;

    void Start()
    {
        if (isCounting)
        {
            StartTimer();
        }
    }

    public void StartTimer()
    {
        isCounting = true;
        // The coroutine handle is stored so StopTimer can halt the loop without waiting for the
        // next isCounting check.
        timer = StartCoroutine(TimerCoroutine());
    }

    public void StopTimer()
    {
        isCounting = false;
        StopCoroutine(timer);
    }

    IEnumerator TimerCoroutine()
    {
        while (isCounting)
        {
            if (Action != null)
            {
                Action.Invoke();
            }
            yield return new WaitForSeconds(Interval);
        }
    }
}
