using UnityEngine;

/// <summary>
/// Base for player abilities; Init must run before Input or Process, because both read the cached
/// references.
/// </summary>
public class PlayerAbility : MonoBehaviour
{
    protected Player mPlayer;
    protected PlayerInputManger mInput;
    protected PlayerMove mMove;
    protected PlayerStateMachine mState;

    public virtual void Init(Player _player)
    {
        mPlayer = _player;
        mInput = _player.mInput;
        mState = _player.GetStateMachine();
        mMove = _player.mMove;
    }

    public virtual void Input()
    {

    }

    public virtual void Process()
    {

    }
}
