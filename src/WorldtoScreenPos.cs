/*
 * Passes a sprite's on-screen position to its material each frame. Start caches the material, then
 * Update converts the world position through GameManager's camera into screen fractions (0 to 1
 * while on screen). It writes these, with Strength, to the _CenterX, _CenterY and _Strength
 * properties.
 */
using UnityEngine;

public class WorldtoScreenPos : MonoBehaviour
{
    Material mMat;
    SpriteRenderer mSpriter;
    public GameObject mCenterObj;
    bool mIsSetUp = false;
    float time = 0;
    public float Strength;
    float TargetStrength = 0.2f;

    int stete = 0;

    void Setup() 
    {
        mSpriter = GetComponent<SpriteRenderer>();
        // Renderer.material gives this renderer its own material instance, so the values set in
        // Update affect only this sprite.
        mMat = mSpriter.material;
        mIsSetUp = true;
    }

	// Use this for initialization
	void Start ()
    {
        Setup();


    }
	
	// Update is called once per frame
	void Update ()
    {
        if (!mIsSetUp) 
        {
            return;
        }

        Vector2 position;
        position = GameManager.Ins.mCamera.WorldToScreenPoint(this.transform.position);
        position.x = position.x / Screen.width;
        position.y = position.y / Screen.height;

        mMat.SetFloat("_CenterX", position.x);
        mMat.SetFloat("_CenterY", position.y);
        mMat.SetFloat("_Strength",Strength);

    }
}
