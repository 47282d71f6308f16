using UnityEngine;

public class EffectBlockCrack : MonoBehaviour
{
    public GameObject effect;
    SpriteRenderer mSprenderer;
	// Use this for initialization
	void Start ()
    {
        mSprenderer = effect.GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void Update ()
    {
        var color = mSprenderer.color;
        // Alpha drops by 1 per second, so an opaque sprite disappears after about one second, and
        // this object is then destroyed.
        color.a -= Time.deltaTime;
        mSprenderer.color = color;

        if (mSprenderer.color.a <= 0)
            Destroy(this.gameObject);

	
	}
}
