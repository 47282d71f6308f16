/*
 * A gate that does nothing until Open plays its IsOpen animation. After that, the first
 * Player-tagged collider to enter sends the game to stage2 through GameManager's scene fade, and
 * IsEnter blocks any later entry.
 */
using UnityEngine;

public class st1Gate : MonoBehaviour
{
    Animator mAnim;

    [System.NonSerialized]
    public bool IsEnter;

    public bool StageTutoMode;

    bool mIsGameClear;
    // Start is called before the first frame update
    void Start()
    {
        mAnim = this.GetComponent<Animator>();
    }

    public void Open()
    {
        mAnim.SetTrigger("IsOpen");
        mIsGameClear = true;

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (!mIsGameClear)
        {
            return;
        }

        if (IsEnter)
        {
            return;
        }

        if (collision.tag == "Player")
        {
            IsEnter = true;
            GameManager.Ins.SceneFadeChange("stage2");
        }
    }
}
