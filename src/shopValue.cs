/*
 * A text label that shows a number pinned to a world position. Setup caches the components, writes
 * the value and places the label. After that, LateUpdate moves the label every frame by projecting
 * the position to the screen through GameManager's camera.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopValue : MonoBehaviour
{
    Text myText;
    RectTransform rectTransform;

    Vector3 mSetupPos;

    bool isInit = false;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void LateUpdate()
    {
        // Before Setup runs, the components are not cached, so this returns.
        if(isInit == false)
        {
            return;
        }

        rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);
    }

    public void Setup(int value, Vector3 pos)
    {
        rectTransform = this.GetComponent<RectTransform>();
        myText = this.GetComponent<Text>();
        mSetupPos = pos;

        myText.text = value.ToString();

        rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);
        isInit = true;
    }
}
