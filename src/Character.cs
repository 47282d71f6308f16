/*
 * Base for characters, holding life, attack, movement values and cached components. Subclasses
 * call Init to fetch the Rigidbody2D and Renderer before using them, and SetStatus to set stats
 * and refill life. SetCharDirect flips the object by negating localScale.x to face the move
 * direction.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    public bool mIsDeath = false;
    protected int mMaxLIFE = 5;
    protected int mLIFE = 5;
    protected int mSTR = 1;

    protected int test;
    protected Renderer mRenderer;
    protected Vector3 mPos;
    protected Rigidbody2D mRig2D;
    protected bool mIsGround;

    protected float mSpeed = 2.0f;
    protected float mJumpPower = 700f;
    protected Vector2 mHitStopRigVel = Vector2.zero;

    public void SetHitStopVel(Vector2 vel)
    {
        mHitStopRigVel = vel;
    }
    public int GetAttack()
    {
        return mSTR;
    }
    protected void Init()
    {
        mRig2D = GetComponent<Rigidbody2D>();
        mRenderer = GetComponent<Renderer>();
    }
    private void Awake()
    {

    }
    void Start()
    {
    }
    void Update()
    {
        // Caches the position each frame for reading as mPos.
        mPos = this.transform.position;
    }

    protected void SetStatus(int maxLife, int str)
    {
        mMaxLIFE = maxLife;
        mLIFE = maxLife;
        mSTR = str;
    }
    protected void SetCharDirect(Vector2 moveDir)
    {
        Vector3 scale = this.transform.localScale;
        // Zero counts as left: with scale.x 2 and moveDir.x 0 it becomes -2. It flips only on a
        // sign mismatch, so repeated calls keep the magnitude.
        if (moveDir.x <= 0)
        {
            if (scale.x >= 0)
            {
                scale.x *= -1;
            }
        }
        else
        {
            if (scale.x <= 0)
            {
                scale.x *= -1;
            }
        }
        this.transform.localScale = scale;
    }
}
