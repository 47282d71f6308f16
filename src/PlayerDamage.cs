/*
 * Decides how each incoming hit resolves for the player that Player.Awake passes to Setup. The
 * game object's layer works as the dodge flag: DodgeLayer and ResetLayer switch it. Damage turns a
 * hit into one of four results: ignored, a slash counter, a dodged bullet that restores skill
 * gauge, or the loss of one life. A lost life ends in death or in knockback with invincibility.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerDamage : MonoBehaviour
{
    //同じヒットモーションの発生の回避
    private int mDamageNo = -1;

    //回避中の弾攻撃の反射処理を付加するか
    public bool mIsBulletCounter = true;
    Player mPlayer;
    private int mPlayerLayer;
    private int mDodgeLayer;

    //デバック
    public bool mDebugDraw = true;
    private GUIStyle m_guiStyle;
    private GUIStyleState m_styleState;
    void OnGUI()
    {
    }

    public void Setup(Player p)
    {
        this.mPlayer = p;
        mDodgeLayer = LayerMask.NameToLayer("PlayerDodge");
        mPlayerLayer = LayerMask.NameToLayer("Player");
    }

    public void DodgeLayer() { this.gameObject.layer = mDodgeLayer; }
    public void ResetLayer() { this.gameObject.layer = mPlayerLayer; }
    //強制的に死亡状態へ移動させる
    public void Death()
    {
        var p = mPlayer;
        SoundManager.Ins.DeathSE();
        p.mIsDeath = true;
        p.SetState(PlayerStateMachine.State.death);
        p.SetLife(0);
    }
    /// <summary>
    /// Returns true only when a normal hit is countered. Guards run in order: dead or already
    /// damaged, then a repeated attack ID. After that the animation parameters are reset and the
    /// damage type is recorded, before the dodge and dash checks run.
    /// </summary>
    public bool Damage(float damageVal, int atkInfoNo, float stopTime, Vector2 atkVelo, Player.DamageType type)
    {
        Player p = mPlayer;


        var stateM = p.GetStateMachine();

        if (p.mIsDeath || p.mIsDamage)
            return false;

        if (this.mDamageNo == atkInfoNo) return false;
        mDamageNo = atkInfoNo;

        p.animeParamReset();

        p.mDamageType = type;
        if (p.mDamageType == Player.DamageType.nromal && this.gameObject.layer == mDodgeLayer)
        {
            SlashCounter();
            return true;
        }
        // A ranged hit while dodging restores 20 skill points and takes no life.
        if (this.mIsBulletCounter && p.mDamageType == Player.DamageType.range && this.gameObject.layer == mDodgeLayer)
        {
            mPlayer.RecoverySP(20);
            return false;
        }




        //特定のバトル状態はダメージが入りません
        if (stateM.GetState() == PlayerStateMachine.State.dash_atk)
            return false;

        if (p.mDamageType == Player.DamageType.Homing)
        {
            BossStageLastManager.Ins.CallDefaltEnemyState();
        }

        p.mMove.ResetMoveSpeed();
        p.mIsAnimeMove = false;
        // Always removes exactly 1 life, whatever damageVal is.
        p.DamageLife(1);



        if (StatusUIManager.Ins != null)
        {
            StatusUIManager.Ins.SetHP(p.GetLife());
        }

        // Life at zero or below sets the death flag and state and clamps life to 0. Knockback and
        // invincibility are skipped.
        if (0 >= p.GetLife())
        {
            SoundManager.Ins.DeathSE();
            p.mIsDeath = true;
            p.SetState(PlayerStateMachine.State.death);
            p.SetLife(0);

            return false;
        }
        p.mDamageVec = atkVelo.x;
        p.mHitStopTime = 0.5f;


        // Enters the damage state with the 0.5 s hit-stop time. Invin then blinks the player and
        // keeps further hits out.
        p.GetStateMachine().ChangeState(PlayerStateMachine.State.damage, true, p.mHitStopTime);

        p.SetState(PlayerStateMachine.State.damage);

        p.mMove.SetVelocity(Vector3.zero);

        SoundManager.Ins.P_Damage();
        var effect = Util.Instans(GameManager.Ins.mHitEffectA , p.EffectPosObj.transform.position);
        effect.GetComponent<HitStopEffect>().Setup(0.15f);
        effect.transform.localScale = this.transform.localScale;
        Destroy(effect , 1f);
        p.callInvin();

        return false;
    }



    //攻撃を弾いたときの処理
    void SlashCounter()
    {
        var p = mPlayer;
        var state = p.GetStateMachine();

        var vec = p.EffectPosObj.transform.position;
        Destroy( Util.Instans(GameManager.Ins.mPreAtkEffect, vec), 2f);
        SoundManager.Ins.SE_PowerUp();

        p.SetAtkInfo("dashAtk", p.GetLookAt(), 1.0f, 3.0f, Player.AtkType.Countor);
        state.ChangeState(PlayerStateMachine.State.dash_atk, true, 0.3f);

        StartCoroutine(p.Wait(0.2f));
        p.mSkill.AddVal(1);

        Destroy( Util.Instans(GameManager.Ins.mBlueSlash, vec), 1f);
    }


}
