/*
 * Reads player input from a PlayerInput asset and answers per-frame queries that other components
 * poll. Start looks up the named actions and enables six standalone "any key" actions. Update uses
 * those to record in GameManager whether a gamepad or keyboard/mouse was used last. It also
 * toggles the option menu and game pause when the start action is pressed in move input mode.
 * Stick axes snap to zero below 0.5, and the ButtonDown direction methods turn that into press
 * edges by remembering the previous reading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

[RequireComponent(typeof(PlayerMove))]
[RequireComponent(typeof(Player))]

public class PlayerInputManger : MonoBehaviour
{
    private Player mPlayer;
    List<string> mStateLog = new List<string>();

    GUIStyle m_guiStyle;
    GUIStyleState m_styleState;

    private void OnGUI()
    {
    }

    InputAction mMoveAcion;
    InputAction mJumpAcion;
    InputAction mShotAcion;
    InputAction mDashAcion;
    InputAction mItemAcion;
    InputAction mStartAcion;
    InputAction mMeleeAcion = null;
    InputAction mInputKeySwitch;

    /// <summary>
    /// These detection actions are built here, not taken from the PlayerInput asset, so Start must
    /// enable them itself; each reports triggered in the frame a control on its device is pressed.
    /// </summary>
    InputAction keyboardAnyKey = new InputAction(type: InputActionType.PassThrough, binding: "<Keyboard>/AnyKey", interactions: "Press");
    InputAction xInputAnyKey = new InputAction(type: InputActionType.PassThrough, binding: "<XInputController>/*", interactions: "Press");
    InputAction dualShock4AnyKey = new InputAction(type: InputActionType.PassThrough, binding: "<DualShockGamepad>/*", interactions: "Press");
    InputAction detectDualSenseAnyKey = new InputAction(type: InputActionType.PassThrough, binding: "<DualSenseGamepadHID>/*", interactions: "Press");
    InputAction switchProControllerAnyKey = new InputAction(type: InputActionType.PassThrough, binding: "<SwitchProControllerHID>/*", interactions: "Press");
    InputAction mouseAnyKey = new InputAction(type: InputActionType.PassThrough, binding: "<Mouse>/*", interactions: "Press");

    public PlayerInput mNewInputSystem;
    void Start()
    {

        mPlayer = GetComponent<Player>();

        // mNewInputSystem must be assigned before Start runs, and each of these names must exist
        // in its action asset.
        mMoveAcion = mNewInputSystem.actions["Move"];
        mJumpAcion = mNewInputSystem.actions["Jump"];
        mShotAcion = mNewInputSystem.actions["Shot"];
        mDashAcion = mNewInputSystem.actions["Dash"];
        mItemAcion = mNewInputSystem.actions["Item"];
        mStartAcion = mNewInputSystem.actions["Option"];
        mMeleeAcion = mNewInputSystem.actions["Melee"];

        keyboardAnyKey.Enable();
        xInputAnyKey.Enable();
        dualShock4AnyKey.Enable();
        detectDualSenseAnyKey.Enable();
        switchProControllerAnyKey.Enable();
        mouseAnyKey.Enable();
        Cursor.visible = false;

    }

    /// <summary>
    /// Each axis is snapped on its own: a reading of (0.3, 0.8) returns (0, 0.8), while (0.7, -0.7)
    /// passes through unchanged. The parameter is not read.
    /// </summary>
    public Vector2 GetInputVector(bool animHide = true)
    {
        Vector2 result = Vector2.zero;
        result = mMoveAcion.ReadValue<Vector2>();
        if (Mathf.Abs(result.x) < 0.5)
        {
            result.x = 0;
        }

        if (Mathf.Abs(result.y) < 0.5)
        {
            result.y = 0;
        }

        return result;

    }
    public bool IsButtonDownAtk(bool animHide = true)
    {
        return mMeleeAcion.WasPressedThisFrame();
    }

    public bool IsButtonDownDash(bool animHide = true)
    {
        return mDashAcion.WasPressedThisFrame();
    }

    public bool IsButtonDownJump(bool animHide = true)
    {
        return mJumpAcion.WasPressedThisFrame();
    }

    public bool IsButtonJump(bool animHide = true)
    {
        return mJumpAcion.WasPressedThisFrame();
    }


    /// <summary>
    /// Accepts jump, the left mouse button or Return, the last two read through the legacy Input
    /// class, and plays the confirm sound only when sePlay is true.
    /// </summary>
    public bool IsButtonDownConfirm(bool sePlay = true)
    {
        bool result = false;

        if (IsButtonDownJump() || Input.GetMouseButtonDown(0)|| Input.GetKeyDown(KeyCode.Return))
        {
            if (sePlay == true)
            {
                SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Confilm);
            }

            result = true;
        }

        return result;
    }


    public bool IsReturnButton(bool animHide = true)
    {
        return Input.GetMouseButtonDown(1)|| IsButtonDownDash();
    }

    public bool IsButtonUpJump(bool animHide = true)
    {
        return mJumpAcion.WasReleasedThisFrame();
    }


    public bool IsButtonDownShot(bool animHide = true)
    {
        return mShotAcion.WasPressedThisFrame();
    }

    public bool IsButtonDownHealItem(bool animHide = true)
    {
        return mItemAcion.WasPressedThisFrame();
    }


    public bool IsButtonDownStart(bool animHide = true)
    {
        return mStartAcion.WasPressedThisFrame();
    }



    #region MoveInput

    /// <summary>
    /// Whether each direction was held at the previous call of its ButtonDown method, used for edge
    /// detection below.
    /// </summary>
    bool beforeL = false;
    bool beforeR = false;
    bool beforeU = false;
    bool beforeD = false;


    /// <summary>
    /// True only on the call where up (y ≥ 0.5) becomes held after not being held. The stored state
    /// is updated on every call, so a second call in the same frame returns false; each of these
    /// four methods should be polled once per frame.
    /// </summary>
    public bool ButtonDownUp(bool animHide = true)
    {
        bool result = false;

        bool isUp = GetInputVector().y >= 0.5f ? true : false;

        if (beforeU == false && isUp == true)
        {
            result = true;
        }

        beforeU = GetInputVector().y >= 0.5f ? true : false;

        return result;
    }


    /// <summary>
    /// Same edge detection for down, y ≤ -0.5.
    /// </summary>
    public bool ButtonDownDown(bool animHide = true)
    {
        bool result = false;

        bool isDown = GetInputVector().y <= -0.5f ? true : false;

        if (beforeD == false && isDown == true)
        {
            result = true;
        }

        beforeD = GetInputVector().y <= -0.5f ? true : false;

        return result;
    }

    /// <summary>
    /// Same edge detection for left, x ≤ -0.5; ButtonDownRight below uses x ≥ 0.5.
    /// </summary>
    public bool ButtonDownLeft(bool animHide = true)
    {
        bool result = false;

        bool isLeft = GetInputVector().x <= -0.5f ? true : false;

        if (beforeL == false && isLeft == true)
        {
            result = true;
        }

        beforeL = GetInputVector().x <= -0.5f ? true : false;

        return result;
    }

    public bool ButtonDownRight(bool animHide = true)
    {
        bool result = false;

        bool isRight = GetInputVector().x >= 0.5f ? true : false;

        if (beforeR == false && isRight == true)
        {
            result = true;
        }

        beforeR = GetInputVector().x >= 0.5f ? true : false;

        return result;
    }

    #endregion

    /// <summary>
    /// Whether this component last opened the option menu; OptionMenuSwitch flips it and Clear
    /// resets it.
    /// </summary>
    bool mIsOptionOpen = false;
    
    private void Update()
    {
        // Nothing is polled while GameManager.Ins is null or once the player's mIsShotOver flag is
        // set.
        if (GameManager.Ins == null)
            return;
        if (mPlayer.mIsShotOver == true)
            return;
        // ゲームパッド, マウス, キーボード 検出
        if (xInputAnyKey.triggered || dualShock4AnyKey.triggered || detectDualSenseAnyKey.triggered || switchProControllerAnyKey.triggered)
        {
            GameManager.Ins.mInpuMode = GameManager.InpuMode.GamePad;
        }
        // Checked after the gamepad test, so if both kinds of device are pressed in the same
        // frame, keyboard mode wins.
        if (keyboardAnyKey.triggered || mouseAnyKey.triggered)
        {
            GameManager.Ins.mInpuMode = GameManager.InpuMode.Keyboard;
        }


        if (IsButtonDownStart() == true)
        {
            // The confirm sound plays even when OptionMenuSwitch then ignores the press because
            // the menu is in its Option state.
            if (mPlayer.mInputMode == Player.InputMode.Move)//移動入力状態の場合のみ
            {
                SoundManager.Ins.SePlayOneShot(SoundManager.SE_Type.UI_Confilm);
                OptionMenuSwitch();
            }
        }
    }

    /// <summary>
    /// Resets only the flag and neither closes the menu nor unpauses, so the next start press opens
    /// the menu again.
    /// </summary>
    public void Clear()
    {
        mIsOptionOpen = false;
    }
    public void OptionMenuSwitch()
    {
        if (GameOptionTopMenu.Ins != null)
        {
            // While the menu reports its Option state, the press is ignored and the open flag and
            // pause are left as they are.
            if (GameOptionTopMenu.Ins.GetState() == GameOptionTopMenu.State.Option)
            {
                return;
            }

            // One flag drives both the menu and GameManager.Pause, so opening the menu pauses the
            // game and closing it resumes.
            mIsOptionOpen = mIsOptionOpen ? false : true;

            GameOptionTopMenu.Ins.Open(mIsOptionOpen);
            GameManager.Ins.Pause(mIsOptionOpen);

            Debug.Log("mIsOptionOpen" + mIsOptionOpen);
        }
    }

    /// <summary>
    /// キャラクター向きセット
    /// </summary>
    public void SetCharDirect(Vector2 moveDir)
    {
        // A negative x scale means facing +x. Moving right with scale.x 1 gives -1, and a zero or
        // negative moveDir.x with scale.x -1 gives 1. A scale already matching the direction is
        // left alone.
        Vector3 scale = this.transform.localScale;
        /****************
             Player向き
        ***************/
        if (moveDir.x > 0 && scale.x >= 0)
        {
            scale.x = scale.x * -1;
        }
        else if (moveDir.x <= 0 && scale.x <= 0)
        {
            scale.x = scale.x * -1;
        }
        this.transform.localScale = scale;
    }


}
