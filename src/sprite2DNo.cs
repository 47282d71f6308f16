using UnityEngine;

public class sprite2DNo : MonoBehaviour
{
    /// <summary>
    /// Holds exactly two child digit objects; SetNumber must not be given values over two digits.
    /// </summary>
    GameObject[] mNumberList = new GameObject[2];
    public static damageManager Ins;

    Sprite[] mNumberSprites = new Sprite[10]; //数字の画像の格納先
    void Awake()
    {
        //リソースからスプライトの画像を読み込み
        Sprite[] sprites = Resources.LoadAll<Sprite>("Pref/font/numberFont");
        //数字を0〜9でひとつずつ読み込み
        for (int i = 0; i < 10; i++)
        {
            // numberFont sheet must contain at least 10 sprites in 0–9 order.
            mNumberSprites[i] = sprites[i];
       
        }
        //エネミーステータス表示位置計算
        for (int i = 0; i < 2; i++)
        {
            // The first two children are the ones and tens display, in that order.
            mNumberList[i] = transform.GetChild(i).gameObject;
        }
    }


    public void SetNumber(float num)
    {
        // Length is taken before the negative check; a negative sign would otherwise add a digit.
        // The fraction is dropped first, so it adds no digits.
        int numDigit = ((int)num).ToString().Length;//エネミーの桁数を取得する
        if (num < 0)return;
        // Digits the new number does not have are hidden.
        foreach (GameObject digit in mNumberList) digit.SetActive(false);

        for (int i = 0; i < numDigit; i++)
        {
            // Hidden then shown again in the same frame; net effect is just enabling it.
            mNumberList[i].SetActive(false);
            if (i != 0)
            {
                num /= 10;
            }
            mNumberList[i].SetActive(true);
            int digitValue = (int)num % 10;
            mNumberList[i].GetComponent<SpriteRenderer>().sprite = mNumberSprites[digitValue];
        }
    }
}
