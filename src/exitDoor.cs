using UnityEngine;

public class exitDoor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag != "Player") return;
        GameManager.Ins.mPlayer.isShopHit = true;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag != "Player") return;
        GameManager.Ins.mPlayer.isShopHit = false;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag != "Player") return;
        // Stay keeps the flag true while the player overlaps.
        GameManager.Ins.mPlayer.isShopHit = true;
    }
}
