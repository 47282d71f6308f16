using UnityEngine;

/// <summary>
/// Enemy popper of the stage-3 boss room; BossStage3Manager switches it off.
/// </summary>
public class EnemyPoper : MonoBehaviour
{
    public bool mIsActive;
}
