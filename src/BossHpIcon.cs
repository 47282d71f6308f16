/*
 * Swaps the boss HP icon on this object's UI Image among four per-stage sprites; SetUp must run
 * before SetIcon, which uses the Image and sprites it caches.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHpIcon : MonoBehaviour
{
    public enum Stage
    {
        stage1 = 0,
        stage2,
        stage3,
        stage4,

    }
    /// <summary>
    /// Indexed by Stage value, so slot 0 holds the stage1 texture through slot 3 for stage4.
    /// </summary>
    private Texture2D[] mTextureResouce = new Texture2D[4];
    private Image mImage;
    private Sprite[] mSprites = new Sprite[4];

    private Stage mState;
    public void SetUp()
    {
        mTextureResouce[0] = Resources.Load("Pref/bossIcon/GeatKeeperIcon") as Texture2D;
        mTextureResouce[1] = Resources.Load("Pref/bossIcon/St2BossHpIcon") as Texture2D;
        mTextureResouce[2] = Resources.Load("Pref/bossIcon/St3BossHpIcon") as Texture2D;
        mTextureResouce[3] = Resources.Load("Pref/bossIcon/St4BossHpIcon") as Texture2D;
        for (int i = 0; i < 4; i++)
        {
            Texture2D texture = mTextureResouce[i];
            // Each sprite spans its whole texture with the pivot at the bottom-left; a path that
            // doesn't load as a Texture2D leaves null, and texture.width then throws.
            mSprites[i] = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), Vector2.zero);
        }
        mImage = GetComponent<Image>();
    }


    public void SetIcon(Stage _stage)
    {
        mState = _stage;

        switch (mState)
        {
            case Stage.stage1:

                mImage.sprite = mSprites[(int)Stage.stage1];

                break;
            case Stage.stage2:
                mImage.sprite = mSprites[(int)Stage.stage2];
                break;
            case Stage.stage3:
                mImage.sprite = mSprites[(int)Stage.stage3];
                break;
            case Stage.stage4:
                mImage.sprite = mSprites[(int)Stage.stage4];
                break;
            // Values outside stage1 to stage4, such as a cast 7, leave the current sprite
            // unchanged.
            default:
                break;
        }

    }


}
