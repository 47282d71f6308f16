using System.Collections;
using UnityEngine;

/// <summary>
/// Hit effect that holds its animation still for a moment before it plays on.
/// </summary>
public class HitStopEffect : MonoBehaviour
{
    public void Setup(float sec)
    {
        StartCoroutine(HitStop(sec));
    }

    IEnumerator HitStop(float sec)
    {
        // Real time, as EffectManger's hit stop, so it also ends while the game is paused.
        Animator anim = GetComponent<Animator>();
        anim.speed = 0;
        yield return new WaitForSecondsRealtime(sec);
        anim.speed = 1;
    }
}
