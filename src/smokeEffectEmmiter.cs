using UnityEngine;

/// <summary>
/// Bursts smoke puffs once when spawned.
/// </summary>
public class smokeEffectEmmiter : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Range(10, 10) gives exactly 10 puffs.
        int createNum = UnityEngine.Random.Range(10, 10);
        for (int i = 0; i < createNum; i++)
        {
            var obj = Util.Instans(GameManager.Ins.mSmokeEfffPref, this.transform.position);
            Rigidbody2D rigidbody2D = obj.GetComponent<Rigidbody2D>();
            float rand_x = UnityEngine.Random.Range(-1f, 1f);
            // y is never negative, so puffs drift upward or level.
            float rand_y = UnityEngine.Random.Range(0f, 1f);

            rigidbody2D.velocity = new Vector2(rand_x, rand_y);
            // Each puff lives for 2 seconds.
            Destroy(obj, 2f);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
