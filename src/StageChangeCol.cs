/*
 * A trigger zone that changes stage without any input. On the first stay callback with a
 * Player-tagged collider, it sets the load type to GameClear and fades to the scene chosen by
 * mSceneName.
 */
using UnityEngine;

public class StageChangeCol : MonoBehaviour
{
    bool mIsSceneChange = false;

    public enum SceneName
    {
        Stage1,
        Stage2,
        Stage3,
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
            // mIsSceneChange latches, so the repeated stay callbacks start only one scene change.
            if (mIsSceneChange == true)
            {
                return;
            }
            mIsSceneChange = true;

            GameManager manager = GameManager.Ins;
            
            manager.SetScneLoadType(GameManager.SceneLoadType.GameClear);
            // The enum values map to the scene names stage1, stage2 and stage3.
            switch (mSceneName)
            {
                case SceneName.Stage1:
                    manager.SceneFadeChange("stage1");
                    break;
                case SceneName.Stage2:
                    manager.SceneFadeChange("stage2");
                    break;
                case SceneName.Stage3:
                    manager.SceneFadeChange("stage3");
                    break;
            }
        }
    }
}
