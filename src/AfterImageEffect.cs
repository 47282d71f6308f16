/*
 * Fades the attached sprite from opaque to transparent over lifeTime seconds, then destroys its
 * own GameObject.
 */
using UnityEngine;

public class AfterImageEffect : MonoBehaviour
{
    public float lifeTime = 0.3f;
    private float timer;

    private SpriteRenderer sr;

    void Start()
    {
        sr = GetComponent<SpriteRenderer>();
        timer = lifeTime;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        // 徐々に透明にする
        if (sr != null)
        {
            var color = sr.color;
            // Alpha is timer / lifeTime, so 0.15 s left of 0.3 gives 0.5; Lerp clamps negative
            // ratios to 0.
            color.a = Mathf.Lerp(0f, 1f, timer / lifeTime);
            sr.color = color;
        }

        if (timer <= 0f)
        {
            Destroy(gameObject);
        }
    }
}
