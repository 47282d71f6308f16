/*
 * Plays a boss-kill effect on a URP post-processing Volume. It slows time, raises exposure by 2
 * and pushes focal length to blurMax, holds, eases both back, then restores normal time. Callers
 * start it with Play and poll IsPlayEnd, which is false from Play until the coroutine finishes.
 * Awake expects the profile to contain Color Adjustments and Depth Of Field overrides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using static UnityEngine.Rendering.DebugUI;

public class BossKillFade : MonoBehaviour
{
    /// <summary>
    /// Starts false, so it reads false until a first Play has fully completed.
    /// </summary>
    public bool IsPlayEnd;

    [Header("演出設定")]
    public float fadeDuration = 1f;
    public float holdDuration = 0.5f;
    public float slowMotion = 0.3f;
    public float blurMax = 150;

    [Header("PostProcessing")]
    public Volume postVolume;

    private ColorAdjustments colorAdjustments;
    private DepthOfField depthOfField;

    void Awake()
    {
        if (postVolume.profile.TryGet(out ColorAdjustments colorAdj))
        {
            colorAdjustments = colorAdj;
        }
        else
        {
            Debug.LogError("PostVolumeにColor Adjustmentsが設定されていません");
        }

        if (postVolume.profile.TryGet(out DepthOfField _depthOfField))
        {
            depthOfField = _depthOfField;
        }
        else
        {
            Debug.LogError("PostVolumeにDepth Of Fieldが設定されていません");
        }

        // Setting the filter to white leaves the image colours unchanged.
        colorAdjustments.colorFilter.value = Color.white;
    }

    public void Play()
    {
        IsPlayEnd = false;
        StartCoroutine(EffectCoroutine());
    }

    IEnumerator EffectCoroutine()
    {
        depthOfField.active = true;
        SoundManager.Ins.SE_Play((int)SoundManager.AudioID.SE50_BOSS_KILL);
        // スローモーション
        Time.timeScale = slowMotion;
        // fixedDeltaTime is scaled with timeScale so the number of physics steps per real second
        // stays the same; at 0.3 it becomes 0.006.
        Time.fixedDeltaTime = 0.02f * Time.timeScale;

        // ポストエフェクトフェードアウト
        float t = 0f;
        float initialExposure = colorAdjustments.postExposure.value;
        float initialFocus = depthOfField.focalLength.value;
        while (t < fadeDuration)
        {
            // Unscaled time keeps the fades at real-time length despite slow motion; with the
            // defaults the whole effect lasts about 1 + 0.5 + 1 = 2.5 real seconds.
            t += Time.unscaledDeltaTime;
            // rate can pass 1 on the last frame, but Lerp clamps it so the end values are exact.
            float rate = t / fadeDuration;

            colorAdjustments.postExposure.value = Mathf.Lerp(initialExposure, initialExposure + 2f, rate);
            depthOfField.focalLength.value = Mathf.Lerp(initialFocus, blurMax, rate);

            yield return null;
        }

        // 少し待つ（余韻）
        yield return new WaitForSecondsRealtime(holdDuration);

        // ポストエフェクトを元に戻す
        t = 0f;
        while (t < fadeDuration)
        {
            t += Time.unscaledDeltaTime;
            float rate = t / fadeDuration;

            colorAdjustments.postExposure.value = Mathf.Lerp(initialExposure + 2f, initialExposure, rate);
            depthOfField.focalLength.value = Mathf.Lerp(blurMax, initialFocus, rate);

            yield return null;
        }

        // スローモーション解除
        Time.timeScale = 1f;
        // Time is restored to the fixed values 1 and 0.02, not to whatever they were before Play.
        Time.fixedDeltaTime = 0.02f;

        depthOfField.active = false;
        IsPlayEnd = true;
    }
}
