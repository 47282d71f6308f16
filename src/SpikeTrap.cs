/*
 * Plays a spike animation on a timer and damages whatever touches it. In wait it fires the
 * IsAction trigger once after START_WAIT_TIME, then switches to move and fires it again each time
 * SPAN_TINE elapses. The trigger collider deals 10 damage to a Player-tagged object through
 * GameManager and 3 damage to an Enemy-tagged object's EnemyControll.
 */
using UnityEngine;

public class SpikeTrap : MonoBehaviour
{
    public enum State
    {
        wait,
        move,
    }

    public float START_WAIT_TIME = 1.0f;
    public float SPAN_TINE = 1.0f;
    float STAY_TIME = 1.0f;

    float mTimer = 0f;

    Animator mAnime;

    public State mState = State.wait; 
    // Start is called before the first frame update
    void Start()
    {
        mAnime = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The timer resets after each trigger. With the defaults, the first trigger fires after
        // just over 1 s and later ones roughly every 1 s.
        if (mState == State.wait)
        {
            mTimer += Time.deltaTime;

            if (mTimer > START_WAIT_TIME)
            {
                mAnime.SetTrigger("IsAction");

                mTimer = 0f;
                mState = State.move;
            }
        }
        else if (mState == State.move)
        {
            mTimer += Time.deltaTime;

            if (mTimer > SPAN_TINE)
            {
                mAnime.SetTrigger("IsAction");
                mTimer = 0f;
            }
        }

    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "Player")
        {
            // The player's knockback points straight up; the Vector3 (0, 1, 0) converts to the
            // Vector2 (0, 1).
            Vector2 att_dir = new Vector3(0f, 1f);

            GameManager.Ins.mPlayer.mDamage.Damage(10f, UnityEngine.Random.Range(0, 1000), 0.3f, att_dir, Player.DamageType.damageFloar);
        }

        if (col.gameObject.tag == "Enemy")
        {
            var enemy = col.GetComponent<EnemyControll>();
            bool isHit = false;
            bool isDeath = false;
            // Enemies get no knockback direction, because Vector2.zero is passed.
            enemy.Damage(out isHit, out isDeath, 3f, Player.AtkType.Bullet, UnityEngine.Random.Range(0, 1000), 0.3f, Vector2.zero);
        }
    }
}
