using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIskillEffect : MonoBehaviour
{
    //Rectトランスフォーム
    [System.NonSerialized]
    public RectTransform mRect;

    private Vector2 mTargetPos; 
    // Start is called before the first frame update
    void Start()
    {
        // Set in Start, so this is null before the first frame.
        mRect = GetComponent<RectTransform>();

        // CanvasRoot.Ins must exist when this Start runs.
        transform.SetParent(CanvasRoot.Ins.GetRect()); 
    }

    private void Setup(Vector2 pos)
    {
        mTargetPos = pos; 
    }
}
