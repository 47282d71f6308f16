using UnityEngine;

public class st2BossBGMask : MonoBehaviour
{
    Vector3 mScale;
    // Start is called before the first frame update
    void Start()
    {
        // Base scale captured once, so repeated Expand calls don't compound.
        mScale = this.transform.localScale;
    }

    public void Expand()
    {
        var scale = mScale;
        // Example: a base scale of 1 becomes 10; RestExpand puts back 1.
        scale *= 10f;
        this.transform.localScale = scale;
    }

    public void RestExpand()
    {
        this.transform.localScale = mScale;
    }
    
    
    // Update is called once per frame
    void Update()
    {
        
    }
}
