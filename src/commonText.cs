/*
 * Drives a floating UI text in one of three behaviours: damage numbers that drift upward and
 * destroy themselves, a money popup that adds up pickups and follows the player before hiding, and
 * a plain money readout. SetupDamage or Init must run first, because they cache the RectTransform
 * and Text. After that, LateUpdate projects the stored world position to the screen through
 * GameManager's camera every frame.
 */
using UnityEngine;
using UnityEngine.UI;
public class commonText : MonoBehaviour
{
    //----------------------------------------
    //　public変数
    //----------------------------------------
    public enum MODE
    {
        damage,
        UImoney,
        PlayerMoney,
        Default
    };

    //----------------------------------------
    //　private変数
    //----------------------------------------
	private MODE mode;
	private Text myText;           //自分のテキストコンポーネントを入れる
	private RectTransform rectTransform;
    private Vector3 mSetupPos;
    /// <summary>
    /// Running total shown by the PlayerMoney popup. It is cleared when the popup hides, so pickups
    /// within one visible window add together.
    /// </summary>
    private float mAccumulationMoney = 0f;
    //----------------------------------------
    //　SetupDamage()
    //  ダメージ用のテキスト生成
    //----------------------------------------
    public void SetupDamage(int valu, Vector3 pos, Color _color)
    {
		mode = MODE.damage;
		rectTransform = GetComponent<RectTransform>();
		myText = GetComponent<Text>();
		mSetupPos = pos;
		myText.color = _color;
        myText.text = valu.ToString();
		rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);
		// A damage text lives one second after setup.
		Destroy(gameObject, 1f);

	}
  public void SetPos(Vector3 pos)
    {
		mSetupPos = pos;
		rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);

	}
    //----------------------------------------
    //　Init()
    //  モード設定をします
    //----------------------------------------
    public void Init(MODE _mode)
    {
        mode = _mode;
		rectTransform = GetComponent<RectTransform>();
		myText = GetComponent<Text>();
		if (mode == MODE.PlayerMoney)
        {
            // The player money popup starts hidden until AddMoney shows it.
            gameObject.SetActive(false);
        }

    }
    //----------------------------------------
    //　AddMoney()
    //  お金を増やします
    //----------------------------------------
    public void AddMoney(int valu)
    {
        if (mode == MODE.PlayerMoney)
        {
			mSetupPos = GameManager.Ins.mPlayer.GetDamageObj().transform.position;
			rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);
        
			// Each pickup restarts the one-second timer. For example, pickups of 5 and then 3
			// within a second show "+8".
			mHideSec=1f;
			mAccumulationMoney += valu;
            gameObject.SetActive(true);
			myText.text = "+" + mAccumulationMoney.ToString();
        }
    }
    //----------------------------------------
    //　SetMoney()
    //  お金をセットします
    //----------------------------------------
    public void SetMoney(int valu)
    {
        if (mode == MODE.UImoney)
        {
            myText.text =valu.ToString();
        }
    }
    //----------------------------------------
    //　private変数
    //----------------------------------------
	private float mHideSec=1f;


    //----------------------------------------
    //　LateUpdate()
    //  canvasによって表示方法が異なるため表示だけはlateupdateがいい
    //　負荷はほぼないからへいき
    //----------------------------------------
    void LateUpdate()
    {
		if (GameManager.Ins.mCamera == null)
		{
			return;
		}
		// Skips objects whose setup or Init has not run yet.
		if (rectTransform == null)
        {
            return;
        }
		if (mode == MODE.damage)
		{

			// Drift is a fixed world-space step per frame, so its speed depends on the frame rate.
			mSetupPos.y += 0.005f;
			rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);
        }
        if (mode == MODE.PlayerMoney)
        {            
            if (mHideSec <= 1f)
            {
				Vector3 pos = GameManager.Ins.mPlayer.GetDamageObj().transform.position;
				// Tracks the player's damage object, raised slightly.
				mSetupPos.y = pos.y;
                mSetupPos.y += 0.003f;
                mSetupPos.x = pos.x;
                rectTransform.position = RectTransformUtility.WorldToScreenPoint(GameManager.Ins.mCamera, mSetupPos);
            }
            mHideSec -= Time.deltaTime;
            // After one second with no new AddMoney call, the popup hides and resets its timer and
            // total for the next pickup.
            if (mHideSec <= 0)
            {
                gameObject.SetActive(false);
                mHideSec =1f;
                mAccumulationMoney =0;
            }
        }
    }
}
