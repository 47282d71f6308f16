using UnityEngine;

public class eixtDoor : MonoBehaviour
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
        // Any collider, not only the player, sets or clears the player's shop-hit flag.
        GameManager.Ins.mPlayer.isShopHit = true;
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        GameManager.Ins.mPlayer.isShopHit = false;
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        // Stay keeps the flag true while overlapping, countering an exit from another collider.
        GameManager.Ins.mPlayer.isShopHit = true;
    }
}
