/*
 * Shows one of five fixed messages on a UI Text. SetUp chooses the message by number, and hide
 * turns the text off. Start registers the static Ins, hides the Text and loads the first message,
 * so Ins is null until Start has run.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClearText : MonoBehaviour
{
    public static ClearText Ins;

    private Text mText;

    private string one= "ありがとうございました。来年ぐらいにリリース予定です!\nThank you for playing. Scheduled to be released next year";
    private string two = "やっても意味ないっていったよね？これ以上ゲーム出来てないから。やめなさいよ";
    private string three = "だから意味ないって言ってるでしょうよ！やめないさいよ！ちょっと！";
    private string four = "本編にこういうの無いですからね？体験版だけですからね？";
    private string five = "あの、もう本当終わりなんで許してください。ここまで付き合ってくれてありがとうございます。";

    // Start is called before the first frame update
    void Start()
    {
        Ins = this;
        mText = GetComponent<Text>();
        mText.enabled = false;
        mText.text = one;
    }

    /// <summary>
    /// Numbers 2 to 6 map to the five strings in order, so SetUp(4) shows the third string. Any
    /// other number leaves the current text and its visibility unchanged.
    /// </summary>
    public void SetUp(int no)
    {
        switch (no)
        {
            case 2:
                mText.enabled = true;
                mText.text = one;
                break;
            case 3:
                mText.enabled = true;
                mText.text = two;
                break;
            case 4:
                mText.enabled = true;
                mText.text = three;
                break;
            case 5:
                mText.enabled = true;
                mText.text = four;
                break;
            case 6:
                mText.enabled = true;
                mText.text = five;
                break;
        }
    }
    public void hide()
    {
        mText.enabled = false;
    }


    // Update is called once per frame
    void Update()
    {

    }
}
