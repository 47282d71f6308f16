/*
 * Shows a gamepad prompt or a keyboard prompt, and fades both in while the player is inside this
 * object's 2D trigger. Update picks which of the two objects is active each frame from
 * GameManager.Ins.mInpuMode. The trigger callbacks tween the alpha of both sprites whichever one
 * is shown, so switching input mode during an overlap keeps the same alpha. Start caches the
 * SpriteRenderers that the tweens read.
 */
using DG.Tweening;
using UnityEngine;

public class InputSwitchUI : MonoBehaviour
{
    public GameObject mButtonUI;
    public GameObject mKeyBoardUI;
    private SpriteRenderer mButtonSp;
    private SpriteRenderer mKeySp;
    // Start is called before the first frame update
    void Start()
    {
        mButtonSp = mButtonUI.GetComponent<SpriteRenderer>();
        mKeySp = mKeyBoardUI.GetComponent<SpriteRenderer>();

        // Both prompts start active, and the first Update that finds a GameManager turns one of
        // them off.
        mButtonUI.SetActive(true);
        mKeyBoardUI.SetActive(true);
        
    }

    // Update is called once per frame
    void Update()
    {
        if (GameManager.Ins != null)
        {
            // A mode other than GamePad or Keyboard leaves both objects as they are.
            if (GameManager.Ins.mInpuMode == GameManager.InpuMode.GamePad)
            {
                this.mKeyBoardUI.SetActive(false);
                this.mButtonUI.SetActive(true);
            }
            else if (GameManager.Ins.mInpuMode == GameManager.InpuMode.Keyboard)
            {

                this.mKeyBoardUI.SetActive(true);
                this.mButtonUI.SetActive(false);

            }
        }
    }

    //当りを取得
    void OnTriggerEnter2D(Collider2D collision)
    {
        DOTween.Init();
        if (collision.tag == "Player")
        {
            // Fades to full alpha over 0.3 seconds; DOTween reads the color through the getter
            // lambda and writes it back through the setter.
            DOTween.ToAlpha(() => mButtonSp.color, a => mButtonSp.color = a, 1.0f, 0.3f);
            DOTween.ToAlpha(() => mKeySp.color, a => mKeySp.color = a, 1.0f, 0.3f);

        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        // Only the player leaving the trigger fades the prompts out; other colliders are ignored.
        if (collision.tag != "Player") return;
        DOTween.ToAlpha(() => mButtonSp.color, a => mButtonSp.color = a, 0.0f, 0.3f);
        DOTween.ToAlpha(() => mKeySp.color, a => mKeySp.color = a, 0.0f, 0.3f);

    }

}
