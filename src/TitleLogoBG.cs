using UnityEngine;

public class TitleLogoBG : MonoBehaviour
{
    private SpriteRenderer render;

    private bool fade;

    // Start is called before the first frame update
    void Start()
    {
        render = GetComponent<SpriteRenderer>();

        fade = true; 
    }

    // Update is called once per frame
    void Update()
    {
        if (fade == true)
        {
            Color col = render.color; 
            // Alpha drops 0.01 each frame, so full opacity is gone after 100 frames.
            col.a -= 0.01f; 
            render.color = col; 
        }
    }
}
