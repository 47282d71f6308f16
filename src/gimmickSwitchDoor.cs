/*
 * Switch that opens its parent door when touched by the player, an enemy bullet or an attack item.
 * It hides the door's collider and sprite, starts its own IsEnable animation and plays two sounds.
 */
using UnityEngine;

public class GimmickSwitchDoor : MonoBehaviour
{
    GameObject mParentDoor;
    BoxCollider2D mParentColider;
    SpriteRenderer mSpritRender;
    Animator mAnim;
    BoxCollider2D mColider;
    void Start()
    {
        // Requires a parent holding a BoxCollider2D and SpriteRenderer.
        mParentDoor = transform.parent.gameObject;
        mParentColider = transform.parent.gameObject.GetComponent<BoxCollider2D>();
        mSpritRender = transform.parent.gameObject.GetComponent<SpriteRenderer>();
        mAnim = this.GetComponent<Animator>();
        mColider = this.GetComponent<BoxCollider2D>();
    }

    void Update()
    {

    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player" || collision.tag == "E_Bullet" || collision.tag == "atkItem")
        {
            mParentColider.enabled = false;
            // Disabling its own collider stops further triggers, so the door opens once.
            mColider.enabled = false;
            mSpritRender.enabled = false;
            this.mAnim.SetBool("IsEnable", true);
            SoundManager.Ins.SE_Play((int)SoundManager.SE.DragonDoor);
            SoundManager.Ins.SE_Play((int)SoundManager.SE.SwithOn);
        }
    }
}
