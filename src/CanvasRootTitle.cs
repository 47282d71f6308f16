/*
 * Serves the title canvas through a static Ins that each instance overwrites in Start. It caches
 * the RectTransform and CanvasScaler, starts the save animation, sets the scale factor and maps
 * 0-to-1 points into centre-based canvas coordinates.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasRootTitle : MonoBehaviour
{
    public static CanvasRootTitle Ins;
    private RectTransform mRect;
    public float m_scale = 1;
    private CanvasScaler mCanvsScaler;
    public SaveAnimeController mSaveAnime;

    public RectTransform GetRect()
    {
        return mRect;
    }

    void Start()
    {
        Ins = this;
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
        // With sizeDelta.y 600, y 1.0 gives 600 - 300 = 300, the top edge measured from the
        // centre.
        WordPoint.x = WordPoint.x * mRect.sizeDelta.x - mRect.sizeDelta.x * 0.5f;
        WordPoint.y = WordPoint.y * mRect.sizeDelta.y - mRect.sizeDelta.y * 0.5f;
        return WordPoint;
    }
    public void ResolutionScale(float scale)
    {
        if(mCanvsScaler != null)
        {
            mCanvsScaler.scaleFactor = scale;
        }
    }
}
