/*
 * Prepares the title scene. Start creates the FadeCanvas from Resources if none is present and
 * fades it out. The first Update opens the title and parks the player at startPos without control,
 * and changeMainScene starts the fade in.
 */
using UnityEngine;

public class titleManager : MonoBehaviour {

    public static titleManager Ins;

    void Awake()
        {
            Ins = this;
        }
    bool IsPush = false;

	void Start () {

        if (GameObject.Find("FadeCanvas") == null)
        {
            GameObject fade = Resources.Load("Pref/FadeCanvas") as GameObject;
            // The instance is renamed so later Find calls recognise it.
            GameObject.Instantiate(fade).name = "FadeCanvas";
        }

        FadePanel.Ins.FadeOut();
    }
    bool mIsSetUp = false;
	// Update is called once per frame
	void Update () {

        if (mIsSetUp == false)
        {
            mIsSetUp = true;
            Title.Ins.Open(true);


            //プレイヤーの位置を設定する
            GameObject P_pos = GameObject.Find("startPos").gameObject;
            Player player = GameObject.Find("Player").GetComponent<Player>();
            player.SetResurrectionPos(P_pos.transform.position);
            player.Resurrection(false);
            player.SetIsControll(false);
        }
	}

	public void changeMainScene(){
		FadePanel.Ins.FadeIn ();
	}
}
