/*
 * A gate that changes scene only on input. While a Player-tagged collider stays in the trigger, a
 * press reported by ButtonDownUp(true) on GameManager's input sets the load type to GameClear. It
 * then fades to the lobby or to the stage chosen by mSceneName.
 */
using UnityEngine;

public class StageGate : MonoBehaviour
{
    bool mIsSceneChange = false;

    public enum SceneName
    {
        Loby,
        Stage1,
        Stage2,
        Stage3,
        Stage4,
    }

    public SceneName mSceneName;
    // Start is called before the first frame update
    void Start()
    {
        mIsSceneChange = false;
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            if (mIsSceneChange == true)
            {
                return;
            }
            // The input is checked on every stay callback, so a press counts at any moment while
            // the player is inside. After the latch is set, later presses do nothing.
            if(GameManager.Ins.mInput.ButtonDownUp(true))
            {
                mIsSceneChange = true;

                GameManager manager = GameManager.Ins;

                manager.SetScneLoadType(GameManager.SceneLoadType.GameClear);
                // Loby maps to StageSelectLobby, and Stage1 to Stage4 map to stage1 to stage4.
                switch (mSceneName)
                {
                    case SceneName.Loby:
                        manager.SceneFadeChange("StageSelectLobby");
                        break;
                    case SceneName.Stage1:
                        manager.SceneFadeChange("stage1");
                        break;
                    case SceneName.Stage2:
                        manager.SceneFadeChange("stage2");
                        break;
                    case SceneName.Stage3:
                        manager.SceneFadeChange("stage3");
                        break;
                    case SceneName.Stage4:
                        manager.SceneFadeChange("stage4");
                        break;
                }
            }

        }
    }
}
