using UnityEngine;

public class Bullet : MonoBehaviour
{

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Only the sign of dir.x is kept, so horizontal speed is always exactly speed. The y part is
    /// scaled unchanged, and the bullet expires after 1 s.
    /// </summary>
    public void SetUp(Vector3 dir, float speed, int str)
    {
        if (dir.x >= 0)
        {
            dir.x = 1;
        }
        else
        {
            dir.x = -1;
        }
        GetComponent<Rigidbody2D>().velocity = dir * speed;
        Destroy(gameObject, 1);
    }
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.tag == "Enemy")
        {
            Destroy(gameObject);
        }
        if (col.tag == "Player")
        {
            Destroy(gameObject);
        }
    }
}
