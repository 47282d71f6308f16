/*
 * Turns a number into a row of digit sprites. Awake loads two ten-sprite sets from one sheet.
 * CreateDamage and CreateShopVal then spawn one font prefab per digit, lay the digits out around a
 * centre x and give each the sprite for its digit. Element 0 of each row is the ones digit and
 * sits rightmost, so higher digits step left. Damage numbers are tinted, faded by animation and
 * destroyed after a second, while shop values are parented and shrunk.
 */
using UnityEngine;

public class damageManager : MonoBehaviour
{
    /// <summary>
    /// Indexed by digit value 0–9; only the framed set is read by the methods below.
    /// </summary>
    Sprite[] mNonFrameNumber = new Sprite[10];
    Sprite[] mFrameNumber = new Sprite[10];

    /// <summary>
    /// Set in Awake, so callers reach the instance that woke last.
    /// </summary>
    public static damageManager Ins;
    GameObject mFontPref;
    const float fontSize = -0.32f;
    void Awake()
    {
        Ins = this;
        mFontPref = Resources.Load("Pref/font/number") as GameObject;
        //リソースからスプライトの画像を読み込み
        Sprite[] sprites = Resources.LoadAll<Sprite>("Pref/font/number_tex");
        // The sheet must yield at least 20 sprites in load order, 0–9 unframed then 10–19 framed,
        // or the loop below indexes past its end.
        int spriteCount = sprites.Length;
        //数字を0〜9でひとつずつ読み込み
        for (int i = 0; i < 10; i++)
        {
            //数字は白の枠なし
            mNonFrameNumber[i] = sprites[i + 0];
            //数字は色の枠あり
            mFrameNumber[i] = sprites[i + 10];
        }
    }
    /// <summary>
    /// スプライトでダメージ表示生成
    /// </summary>
    /// <param name="num">数値</param>
    /// <param name="pos">生成場所</param>
    /// <param name="spriteColor">スプライトの色</param>
    public void CreateDamage(float num, Vector2 pos, Color spriteColor)
    {
        // Digit count comes from the whole part, so a fraction like 12.5 counts 2 digits.
        int numDigit = ((int)num).ToString().Length;//桁数を取得する

        // One object and one x position per digit, both indexed from the ones digit upward.
        GameObject[] numberArray = new GameObject[numDigit];
        float[] offset = new float[numDigit];

        //桁数ごとに場所をわける
        if (numDigit == 1)
        {
            offset[0] = pos.x;
        }
        if (numDigit == 2)
        {
            offset[0] = pos.x + 0.05f;
            offset[1] = pos.x - 0.05f;
        }
        if (numDigit == 3)
        {
            offset[0] = pos.x + 0.15f;
            offset[1] = pos.x;
            offset[2] = pos.x - 0.15f;
        }
        if (numDigit > 3)
        {
            // 0.15 apart and centred on pos.x, as three digits are.
            for (int i = 0; i < numDigit; i++) offset[i] = pos.x + 0.15f * ((numDigit - 1) / 2f - i);
        }

        // Each digit is created hidden, placed at its offset with the shared y, queued for
        // destruction after 1 second and tinted.
        for (int i = 0; i < numDigit; i++)
        {
            numberArray[i] = Util.Instans(mFontPref);
            numberArray[i].SetActive(false);//非表示にしておく
            numberArray[i].transform.position = new Vector2(offset[i], pos.y);//位置設定
            Destroy(numberArray[i], 1f);//1秒で破棄
            numberArray[i].GetComponent<SpriteRenderer>().color = spriteColor;//スプライト色設定
        }

        // Digits are read by dividing the float by 10 before each step after the first and
        // truncating, so 345 gives 5, then 34.5 gives 4, then 3.45 gives 3.
        for (int i = 0; i < numDigit; i++)
        {
            if (i != 0)
            {
                num /= 10;
            }
            numberArray[i].SetActive(true);
            int digitValue = (int)num % 10;
            numberArray[i].GetComponent<SpriteRenderer>().sprite = mFrameNumber[digitValue];
            // The IsFade trigger starts the prefab's fade animation on every digit.
            numberArray[i].GetComponent<Animator>().SetTrigger("IsFade");
        }
    }
    public void CreateShopVal(int num, Vector2 pos, Transform parent)
    {
        // Int version: same layout.
        int numDigit = num.ToString().Length;//桁数を取得する

        GameObject[] numberArray = new GameObject[numDigit];
        float[] offset = new float[numDigit];

        //桁数ごとに場所をわける
        if (numDigit == 1)
        {
            offset[0] = pos.x;
        }
        if (numDigit == 2)
        {
            // Two digits sit off-centre here, 0.03 right and 0.05 left, unlike the even 0.05 split
            // in CreateDamage.
            offset[0] = pos.x + 0.03f;
            offset[1] = pos.x - 0.05f;
        }
        if (numDigit == 3)
        {
            offset[0] = pos.x + 0.15f;
            offset[1] = pos.x;
            offset[2] = pos.x - 0.15f;
        }
        if (numDigit > 3)
        {
            // 0.15 apart and centred on pos.x, as three digits are.
            for (int i = 0; i < numDigit; i++) offset[i] = pos.x + 0.15f * ((numDigit - 1) / 2f - i);
        }

        for (int i = 0; i < numDigit; i++)
        {
            numberArray[i] = Util.Instans(mFontPref);
            numberArray[i].SetActive(false);//非表示にしておく
            numberArray[i].transform.position = new Vector2(offset[i], pos.y);//位置設定
            // SetParent keeps the world position just set, and the 0.35 scale is then local to the
            // parent; these digits are not given a destroy timer.
            numberArray[i].transform.SetParent(parent);
            numberArray[i].transform.localScale = new Vector3(0.35f,0.35f,0.35f);
        }

        int onesDigit = 0;
        int tensDigit = 0;
        int upperDigit = 0;
        // Integer division peels one digit per step, so 120 gives 0, 2, 1; the three digit
        // variables only hold the last value written in their branch.
        for (int i = 0; i < numDigit; i++)
        {
           if(i == 0)
            {
                numberArray[0].SetActive(true);
                 onesDigit = num % 10;
                numberArray[0].GetComponent<SpriteRenderer>().sprite = mFrameNumber[onesDigit];
            }
           if(i == 1)
            {
                numberArray[1].SetActive(true);
                num /= 10;
                 tensDigit = num % 10;
                numberArray[1].GetComponent<SpriteRenderer>().sprite = mFrameNumber[tensDigit];
            }
            // The third digit and each one beyond it.
            if (i >= 2)
            {
                numberArray[i].SetActive(true);
                num /= 10;
                upperDigit = num % 10;
                numberArray[i].GetComponent<SpriteRenderer>().sprite = mFrameNumber[upperDigit];
            }
        }
    }
}
