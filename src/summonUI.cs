/*
 * Shows a four-way summon selector of up to four enemy icons around a soul indicator. Start caches
 * the up, down, right and left SpriteRenderers in the Dir enum's order, loads three icon sprites
 * from Resources, clears every slot to None and hides the object. SetEnemyType fills the first
 * empty slot with a type not already present. InputUpdate dims every icon on any stick input and
 * highlights the direction pushed past 0.5. GetEnemyPref and GetEnemyType read the slot for a
 * given direction.
 */
using UnityEngine;

//----------------------------------------
//! @brief　ステージ設計書
//!
//| タイトル      | サモンUI                    |
//|---------------|-----------------------------|
//| プロジェクト名| FAITH                       |
//| ファイル名    | summonUI.cs                 |
//| クラス名      | summonUI                    |
//| 処理名        | summonUI                    |
//| 入力条件      |                             |
//| 参照方法      |                             |
//| 出力条件      |                             |
//|---------------|-----------------------------|
//----------------------------------------
public class summonUI : MonoBehaviour
{
    public GameObject mSoulUI;
    public sprite2DNo mSoulNumber;
    /// <summary>
    /// Holds the world scale captured in Start. SetEnable uses it to keep that world size under a
    /// rescaled parent.
    /// </summary>
    Vector3 defaultScale = Vector3.zero;
    public enum Dir : int
    {
        Up,Down,Right,Left
    }

    public Dir mCurDir;

    /// <summary>
    /// Index i matches Dir value i: 0 is up, 1 down, 2 right and 3 left.
    /// </summary>
    SpriteRenderer[] mSprite = new SpriteRenderer[4];
    EnemyManager.EType[] mTypeList = new EnemyManager.EType[4];
    Sprite[] mSpriteList = new Sprite[3];
    // Start is called before the first frame update
    void Start()
    {
        defaultScale = transform.lossyScale;
        mSoulUI = transform.Find("soul").gameObject;
        mSoulNumber = mSoulUI.transform.GetChild(0).GetComponent<sprite2DNo>();
        mSprite[0] = transform.Find("up").GetComponent<SpriteRenderer>();
        mSprite[1] = transform.Find("down").GetComponent<SpriteRenderer >();
        mSprite[2] = transform.Find("right").GetComponent<SpriteRenderer>();
        mSprite[3] = transform.Find("left").GetComponent<SpriteRenderer>();

        mSpriteList[0] = Resources.Load<Sprite>("Pref/enemy/icon/EnemyEye");
        mSpriteList[1] = Resources.Load <Sprite>("Pref/enemy/icon/EnemyFly");
        mSpriteList[2] = Resources.Load < Sprite >("Pref/enemy/icon/Umbrella");

        for (int i = 0;i<4;i++)
        {
            mSprite[i].sprite = null;
            mTypeList[i] = EnemyManager.EType.None;
        }

        SetEnable(false);
    }

    public void SetEnable(bool f)
    {
        this.gameObject.SetActive(f);

        var pos = mSoulUI.transform.position;
        var myscale = this.transform.lossyScale;
        var localScale = this.transform.localScale;

        // Dividing local scale by the current lossy scale undoes the parent's scale, and
        // multiplying by defaultScale restores the world size from Start. For example, local 1,
        // lossy 2 and default 1 give local 0.5.
        this.transform.localScale = new Vector3(localScale.x / myscale.x * defaultScale.x, localScale.y / myscale.y * defaultScale.y, localScale.z / myscale.z * defaultScale.z);
    }

    /// <summary>
    /// Unlisted types, including None, return null and leave the slot without a sprite.
    /// </summary>
    Sprite GetIcon(EnemyManager.EType type)
    {
        Sprite spr = null;
        switch (type)
        {
            case EnemyManager.EType.EYE:spr = mSpriteList[0]; break;
            case EnemyManager.EType.Fly:spr = mSpriteList[1]; break;
            case EnemyManager.EType.Umbrella:spr = mSpriteList[2]; break;
        }

        return spr;
    }

    public void InputUpdate()
    {
        Color col = new Color(1.0f, 1.0f, 1.0f, 0.5f);
        var input = GameManager.Ins.mInput;
        var dir = input.GetInputVector();

        // With no input, the current highlight stays. Any nonzero input first dims every icon to
        // half alpha and scale 1, even when it is too small to select a direction.
        if (dir.x == 0 && dir.y == 0)
        {
            return;
        }

        foreach (var val in mSprite)
        {
            val.color = col;
            val.transform.gameObject.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        }

        // Horizontal is checked first, so a diagonal of (0.7, 0.7) selects Right. Input between
        // -0.5 and 0.5 on both axes selects nothing, leaves every icon dimmed and keeps mCurDir at
        // its last value.
        if (input.GetInputVector().x >= 0.5f)
        {
            Select(Dir.Right);
        }
        else if(input.GetInputVector().x <= -0.5f)
        {
            Select(Dir.Left);
        }
        else if (input.GetInputVector().y >= 0.5f)
        {
            Select(Dir.Up);
        }
        else if (input.GetInputVector().y <= -0.5f)
        {
            Select(Dir.Down);
        }

    }

    //----------------------------------------
    //! @brief　設置処理
    //! 
    //! @date        2024/06/24
    //! @param (read/write) tyep[in]    エネミー行動タイプ
    //! 
    //! @return             なし 
    //----------------------------------------
    public void SetEnemyType(EnemyManager.EType type)
    {
        // A type already in a slot is ignored, and when all four slots are filled a new type is
        // dropped. Passing None never changes anything.
        bool isNewType = true;
        //同じエネミーがいた場合無視
        for (int i = 0; i < 4; i++)
        {
            if(mTypeList[i] == type)
            {
                isNewType = false;
                break;
            }
        }
        if (!isNewType)
        {
            return;
        }
        for (int i = 0; i < 4; i++)
        {
            if (mTypeList[i] == EnemyManager.EType.None)
            {
                mTypeList[i] = type;
                mSprite[i].sprite = GetIcon(type);
                return;
            }
        }
    }

    void Select(Dir dir)
    {
        mCurDir = dir;
        Color col = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        // The Dir value serves directly as the array index, so the enum order must match the order
        // mSprite was filled in Start.
        mSprite[(int)dir].color = col;
        mSprite[(int)dir].transform.gameObject.transform.localScale = new Vector3(1.3f, 1.3f, 1.3f);
    }

    public GameObject GetEnemyPref(Dir dir)
    {
        // An empty direction passes None on to EnemyManager.GetTypeEnemyPref.
        return EnemyManager.Ins.GetTypeEnemyPref(mTypeList[(int)dir]);
    }
    public EnemyManager.EType GetEnemyType(Dir dir)
    {
        return mTypeList[(int)dir];
    }
}
