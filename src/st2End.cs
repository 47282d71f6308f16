/*
 * An ending trigger. When the player enters, Update waits 2 seconds and starts FadePanel's
 * fade-in. Once the fade reports finished, it stops the BGM and loads the title scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class st2End : MonoBehaviour
{
    float time;
    bool IsStart;
    bool IsFadeStart;
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (this.IsStart)
        {
            this.time += Time.deltaTime;
            // Resetting time and clearing IsStart makes the fade start only once. From then on
            // IsFadeStart polls every frame.
            if(2f <= time)
            {
                this.time = 0f;
                FadePanel.Ins.FadeIn();
                this.IsStart = false;
                this.IsFadeStart = true;
            }
        }

        if (this.IsFadeStart)
        {
            if (FadePanel.Ins.IsFadeInEnd())
            {
                SoundManager.Ins.Stop(SoundManager.Type.BGM);
                SceneManager.LoadScene("title");
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            this.IsStart = true;
            Debug.Log("fade");
        }
    }
}
