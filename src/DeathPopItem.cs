/*
 * Moves a dropped pickup in two phases. Setup records the spawn point and a random offset, and
 * FixedUpdate then eases the item outward for scatterDuration seconds before pulling it toward the
 * player on each physics step. Player contact is ignored until the pull phase starts. After that,
 * the first contact with an object tagged Player passes it to the overridable GetFunc hook and
 * destroys the item.
 */
using UnityEngine;

public class DeathPopItem : MonoBehaviour
{

    public float scatterForce = 5f;              // 加算散开的力量
    public float delayBeforeAttraction = 1f;    // 散开后到开始吸引玩家的延迟时间
    public float attractionSpeed = 1f;           // 吸引速度
    public float scatterDistance = 0.15f;         // 控制散开距离
    public float scatterDuration = 0.5f;         // 控制散开持续时间（以秒为单位）
    private bool mIsCollisionOn;
    Player mPlayer;
    Rigidbody2D rb;


    void Start()
    {
    }

    /// <summary>
    /// Must run before the first FixedUpdate. Otherwise startPosition and targetPosition stay zero
    /// and the scatter Lerp moves the item toward the world origin. With the default
    /// scatterDistance of 0.15, the offset has length 0.075.
    /// </summary>
    public void Setup()
    {
        if (GameManager.Ins != null)
        {
            mPlayer = GameManager.Ins.mPlayer;
        }
        // 计算散开方向的随机唯一方向参数
        targetPosition = Random.insideUnitCircle.normalized * scatterDistance*0.5f;
        // 初始化位置
        startPosition = transform.position;
    }

    private enum State 
    {
        Start,
        correct,
        end,
    } 
    bool attracting = false;
    private State mState = State.Start;
    float EaseOutExpo(float t)
    {
        return 1 - Mathf.Pow(2, -10 * t);
    }
    Vector2 targetPosition;
    Vector2 startPosition;
    float elapsedTime = 0f;
    float EaseInQuad(float t)
    {
        return t * t;
    }
    private void FixedUpdate()
    {
        elapsedTime += Time.deltaTime;

        if (mState == State.Start)
        {
            // 散开阶段，逐步趋近 targetPosition
            if (elapsedTime < scatterDuration)
            {
                // 使用 EaseOutExpo 平滑过渡
                float t = EaseOutExpo(elapsedTime);
                // EaseOutExpo receives raw seconds, not elapsedTime / scatterDuration. With the
                // 0.5 s default, t only reaches 1 - 2^-5 ≈ 0.97 before the phase ends, so the item
                // stops just short of the full offset.
                transform.position = Vector2.Lerp(startPosition, startPosition + targetPosition, t);
            }
            else
            {
                // 重置时间用于吸引阶段
                elapsedTime = 0f;
                mIsCollisionOn = true;
                mState = State.correct;
            }
        }
        else if (mState == State.correct)
        {
            // This adds to the increment at the top of FixedUpdate, so this phase's clock runs at
            // three times real time. With attractionSpeed 1, t reaches 1 after about 0.33 s, and
            // the clamped Lerp then lands the item on the player.
            elapsedTime += Time.deltaTime*2;
            float t = elapsedTime / attractionSpeed;
            float easedT = EaseInQuad(t);

            // 获取物体的目标位置（跟随目标）
            Vector2 totargertPos = GameManager.Ins.mPlayer.transform.position;

            // 物体从散开位置平滑地吸引到目标
            transform.position = Vector2.Lerp(transform.position, totargertPos, easedT);

        }
    }

    protected virtual void GetFunc(GameObject obj)
    {

    }
    void OnTriggerStay2D(Collider2D col)
    {

        if (!mIsCollisionOn)
        {
            return;
        }
        if (col.gameObject.tag == "Player")
        {
            GetFunc(col.gameObject);

            Destroy(this.gameObject);
        }
    }
}
