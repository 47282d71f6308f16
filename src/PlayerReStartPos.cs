/*
 * Restart checkpoint. The first player entry lights the child fire object, sets the player's
 * resurrection position to this transform and plays a sound. Every player entry saves under mNo,
 * whether or not the fire was already lit.
 */
using UnityEngine;

public class PlayerReStartPos : MonoBehaviour
{
    public Vector3 GetPopPos()
    {
        return this.transform.position;
    }

    GameObject fireObj;
    public int mNo;             //复活点的编号

    // Start is called before the first frame update
    void Start()
    {
        // With no child, fireObj stays null, so the checkpoint never lights, but player entries
        // still save.
        if(this.transform.childCount == 0)
        {
            return;
        }

        Transform mfire = this.transform.GetChild(0);
        if(mfire != null)
        {
            fireObj = mfire.gameObject;
            fireObj.SetActive(false);
        }
    }

    //触发器
    private void OnTriggerEnter2D(Collider2D collision)
    {
        // An active fire marks a checkpoint that has already been taken, so repeat entries skip
        // this block.
        if(fireObj != null &&
            !fireObj.activeSelf && collision.tag == "Player")
        {
            collision.gameObject.GetComponent<Player>().SetResurrectionPos(this.transform.position);
            fireObj.SetActive(true);
            SoundManager.Ins.SE_FireBo();

            collision.gameObject.GetComponent<Player>().SetResurrectionPos(GetPopPos());

        }
        if (collision.tag == "Player")
        {
            // Runs on every player entry, whether or not the fire was already lit.
            SaveManager.Ins.Save(mNo);
        }
    }
}
