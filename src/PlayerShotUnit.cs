/*
 * Moves a companion object, kept alive across scene loads, that trails the player's base locator
 * and jumps to a shot locator when firing. Nothing runs until SetUp supplies the locator and the
 * player. In wait state it eases toward the base position and shows a heal icon early in a
 * low-life period. SetPos switches to shot state for one second, then it returns to waiting.
 */
using UnityEngine;

public class PlayerShotUnit : MonoBehaviour
{
    float mMoveWight = 4f;
    Vector2 mInitpos;
    Transform mBasePosLocater;
    Transform mShotLocater;

    Player mPlayer;

    public GameObject mHealIcon;
    bool mIsHealIconVisible = false;

    bool mIsSetUp = false;

    float mDangerTimer = 2f;
    float mReturnCounter = 1f;
    State mState;
    private enum State
    {
        wait,
        shot,
    }


    private void Start()
    {
        DontDestroyOnLoad(this.gameObject);
        mHealIcon.SetActive(false);
    }

    public void SetUp(Transform trans,Player player)
    {
        mBasePosLocater = trans;

        mPlayer = player;

        transform.position = mBasePosLocater.position;

        mHealIcon.SetActive(false);

        mState = State.wait;

        mIsSetUp = true;
    }

    public void SetResetPos()
    {
        if (mBasePosLocater == null)
        {
            return;
        }

        transform.position = mBasePosLocater.position;
    }

    public void SetPos(Transform trans)
    {
        mState = State.shot;
        mReturnCounter = 1;
        mShotLocater = trans;
        this.transform.position = trans.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (mIsSetUp == false)
            return;

        this.transform.localScale = new Vector3(-mPlayer.GetLookAt(), 1, 1);

        if (mState == State.wait)
        {
            // Each frame covers Time.deltaTime × 4 of the remaining distance, about 7% at 60 fps,
            // giving an eased follow.
            transform.position = Vector2.Lerp(transform.position, mBasePosLocater.position, Time.deltaTime * mMoveWight);

            if(mPlayer.IsDangerLife() == true)
            {
                // The icon shows only until the timer runs out. Leaving danger resets the timer to
                // 3 s, so the first danger period shows it for 2 s and later ones for 3 s.
                mDangerTimer -= Time.deltaTime;

                if(mDangerTimer <= 0)
                {
                    mHealIcon.SetActive(false);
                }else
                {
                    mHealIcon.SetActive(true);
                }

            }else
            {
                mDangerTimer = 3f;
                mHealIcon.SetActive(false);
            }

        }else if(mState == State.shot)
        {
            mReturnCounter -= Time.deltaTime;
            if (mReturnCounter <= 0)
            {
                mReturnCounter = 1;
                mState = State.wait;
            }

            Vector2 pos = mShotLocater.position;
            // Holds the unit near the shot locator as it moves: the result is the locator position
            // plus deltaTime of the offset back toward the current position.
            transform.position = Vector2.Lerp(pos, transform.position, Time.deltaTime);
        }
    }
}
