/*
 * Spreads one gauge value across its child skillBlockSlider blocks, one unit per child, so child i
 * receives mVal - i. For example, mVal 2.5 with three children sends 2.5, 1.5 and 0.5. Use spends
 * one unit when at least one is held and then redistributes.
 */
using UnityEngine;

public class skillBarManager : MonoBehaviour
{
    skillBlockSlider[] mSliders;
    int mChidNum;
    [System.NonSerialized]
    public RectTransform mRect;

    float mVal = 0f;

    public Vector3 GetWorldPos()
    {
        Vector3 outPos = Vector3.zero;
        // Converts the bar's screen position to a world point using GameManager's camera.
        RectTransformUtility.ScreenPointToWorldPointInRectangle(mRect, mRect.transform.position, GameManager.Ins.mCamera, out outPos);

        return outPos;
    }

    // Start is called before the first frame update
    void Start()
    {
        mRect = this.GetComponent<RectTransform>();
        // The child count is read once in Start, so children added later are not updated.
        mChidNum = this.transform.childCount;
        mSliders = new skillBlockSlider[mChidNum];
        for (int i = 0; i < mChidNum; i++)
        {
            mSliders[i] = this.transform.GetChild(i).GetComponent<skillBlockSlider>();
            mSliders[i].Setval(0f);
        }
    }

    public void Use()
    {
        // Below 1 nothing is spent, but the blocks are still refreshed.
        if (mVal >= 1f)
        {
            mVal -= 1f;
        }

        for (int i = 0; i < mChidNum; i++)
        {
            mSliders[i].Setval(mVal - i);
        }
    }

    public void SetVal(float val)
    {

        mVal = val;

        for (int i = 0; i < mChidNum; i++)
        {
            mSliders[i].Setval(mVal - i);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
