/*
 * While the player stays in the trigger for a total of over one second, it spawns 11 externally
 * controlled fireball enemies on a circle around this object. After that, Update spins them around
 * the centre every frame and shrinks the circle. It spawns only once.
 */
using UnityEngine;

public class GimmickEnemySpawner : MonoBehaviour
{
    /// <summary>
    /// Eleven slots, indices 0 to 10, shared by the spawn loop and Update.
    /// </summary>
    GameObject[] EnemyArray = new GameObject[11];
    Vector3 mInitPos = Vector3.zero;
    public float radius = 2f; //中心から円周上の一点への距離＝円の半径
    public float update_radius=2;
    public float speed = 1;//円軌道を動く速度
    float[] angle=new float[11];
    bool mIsSpawn;
    float spownTime = 1;
    public void circleFireSpawn()
    {
        float gammma = 0.0f;
        //弾の数だけ角度を変えて、球体を生成
        for (int i = 0; i <= 10; i++)
        {
            angle[i] = gammma;
            // Step is 36 degrees, in radians for Sin and Cos; slot 10 comes round to slot 0's place.
            float angleStep = 360.0f / 10 * Mathf.Deg2Rad;
            // Sin feeds x and Cos feeds y, so angle 0 points straight up and growing angles turn
            // clockwise.
            Vector3 pos = new Vector3(Mathf.Sin(gammma), Mathf.Cos(gammma), 0);
            gammma += angleStep;
            GameObject fireBallPref = EnemyManager.Ins.GetTypeEnemyPref(EnemyManager.EType.FIREBALL);
            EnemyArray[i] =  Util.Instans(fireBallPref, this.transform.position + pos * radius);
            EnemyArray[i].GetComponent<EnemyAiFire>().mIsExControll = true;
        }
        mIsSpawn = true;
    }

    void Update()
    {
        if (mIsSpawn)
        {
            for (int i = 0; i <= 10; i++)
            {
                Vector3 pos = new Vector3(Mathf.Sin(angle[i]), Mathf.Cos(angle[i]), 0) * update_radius;
                //　特定の方向へ移動
                angle[i] += speed * Time.deltaTime;
                // Fireballs already destroyed are skipped, and their slot keeps turning.
                if (EnemyArray[i] != null)
                {
                    EnemyArray[i].transform.position = this.transform.position + pos;
                }
            }
            // Radius drops by speed per second with no floor, so at radius 2 and speed 1 it
            // reaches zero after 2 seconds and then goes negative, placing each fireball opposite
            // its angle.
            update_radius -= Time.deltaTime * speed;
        }
    }
    private void OnTriggerStay2D(Collider2D col)
    {
        // Spawns once: after mIsSpawn is set, the player staying inside no longer triggers it.
        if (col.tag == "Player" && !mIsSpawn)
        {
            // The timer only counts down on frames the player is inside and is not reset on exit.
            spownTime -= Time.deltaTime;
            if (spownTime < 0)
            {
                spownTime = 1;
                circleFireSpawn();
            }
        }
    }
}
