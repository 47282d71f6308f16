/*
 * Damage number label that follows a world-space target. SetUp writes the number into a child
 * named "Text" and caches the RectTransform. Each Update then projects the target's position to
 * the screen with Camera.main and moves the label there. SetUp must run before an Update with a
 * target, because rectTransform is fetched only there.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダメージ数値表示のための処理
/// </summary>
public class WordUI : MonoBehaviour
{
    Text mText;
    RectTransform rectTransform;

    Transform mtarget;                  //ダメージを与えた敵の場所の所に出現するように

    public void SetUp(int damage,Transform target)
    {
        mtarget = target;


        rectTransform = GetComponent<RectTransform>();
        rectTransform.localScale = new Vector3(1, 1, 1);

        mText = transform.Find("Text").GetComponent<Text>();
        mText.text = damage.ToString();
    }
    void Start()
    {
    }

    void Update()
    {
        // Once the target is destroyed or null, the label stays at its last screen position.
        if (mtarget != null)
        {
            rectTransform.position = RectTransformUtility.WorldToScreenPoint(Camera.main, mtarget.position);
            Vector3 tempPos = rectTransform.position;

            rectTransform.position = tempPos;
        }

    }
}
