/*
 * Holds the main canvas behind a static Ins that only the first instance to start sets. It caches
 * the RectTransform and CanvasScaler, toggles the header and coin UI, starts the save animation,
 * changes the scale factor and maps points into centre-based canvas coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasRoot : MonoBehaviour
{
    public static CanvasRoot Ins;
    private RectTransform mRect;
    public float m_scale = 1;
    private CanvasScaler mCanvsScaler;

    public SaveAnimeController mSaveAnime;
    public GameObject mHeaderUI;
    public GameObject mCoin;

    public RectTransform GetRect()
    {
        return mRect;
    }
    public void SetVisibleUI(bool f)
    {
        mHeaderUI.SetActive(f);
        mCoin.SetActive(f);
    }
    void Start()
    {
        if (Ins == null)
        {
            Ins = this;
        }
        mRect = this.GetComponent<RectTransform>();
        mCanvsScaler = this.GetComponent<CanvasScaler>();
    }
    public void StartSaveAnime()
    {
        mSaveAnime.FadeInFadeOut();
    }
    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Canvasのセンターの座標を考慮した変換を行う
    /// </summary>
    /// <param name="WordPoint"></param>
    /// <returns></returns>
    public Vector3 WordPointToCanvas(Vector3 WordPoint)
    {
        // A 0-to-1 value is scaled by sizeDelta and shifted so the centre is zero: with width 800,
        // x 0.25 gives 200 - 400 = -200.
        WordPoint.x = WordPoint.x * mRect.sizeDelta.x - mRect.sizeDelta.x * 0.5f;
        WordPoint.y = WordPoint.y * mRect.sizeDelta.y - mRect.sizeDelta.y * 0.5f;
        return WordPoint;
    }
    public void ResolutionScale(float scale)
    {
        // Null before Start runs or without a CanvasScaler, in which case the call does nothing.
        if(mCanvsScaler != null)
        {
            mCanvsScaler.scaleFactor = scale;
        }
    }
}
