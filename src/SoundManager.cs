/*
 * Plays music and sound effects through two child SoundPlayer objects: child 0 carries BGM and
 * child 1 carries SE. Callers go through the static Ins, which is set in Start. They pick clips by
 * index, either through a named method with a fixed number or through an enum cast to int. Update
 * copies mBGMVolume and mSEVolume into the players every frame, so the fade coroutine works by
 * changing mBGMVolume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Ins;

    SoundPlayer mBGM;
    SoundPlayer mSE;

    [Range(0, 1)]
    public float mBGMVolume = 1f;
    [Range(0, 1)]
    public float mSEVolume = 1f;

    public float fadeDuration = 1.5f;

    private float originalVolume;
    // 状態の定数



    public enum BGMType
    {
        /// <summary>
        /// Values are BGM clip indices, so they are not in declaration order.
        /// </summary>
        Stage1 = 0,
        Stage2 = 5,
        Stage3 = 6,
        LastStage = 4,
        Boss = 1,
        Ending = 3,
        Op = 2
    }
    public enum Type
    {
        BGM,
        SE
    }

    public enum SE_Type
    {
        CircleBeam = 24,
        /// <summary>
        /// Unnumbered members count on from the previous one: TEN is 28, BuBu 31, LampFire 33 and
        /// UI_GameStart 37.
        /// </summary>
        BOS = 27, TEN, JOYA, Buy, BuBu, LampCut = 32,LampFire, Explosion,UI_Select, UI_Confilm,UI_GameStart,
        cockFire = 43, BirdSummon_1 = 44
    }

    /// <summary>
    /// Clip indices named after the sound files. A BGM one is its BGMType index (BGM01 is clip 0),
    /// an SE one the SE clip index (SE50 is clip 49).
    /// </summary>
    public enum AudioID
    {
        BGM01_ST11 = 0,
        BGM02_BOSS = 1,
        BGM07_ST31 = 6,
        SE50_BOSS_KILL = 49,
    }

    //SEのクリップ番号（空いている番号を使う）
    public enum SE
    {
        DragonDoor = 41,
        SwithOn = 42,
    }

    // Use this for initialization
    void Start()
    {
        Ins = this;
        mBGM = transform.GetChild(0).GetComponent<SoundPlayer>();
        mBGM.mResetIgnore = true;

        mSE = transform.GetChild(1).GetComponent<SoundPlayer>();
    }

    // Update is called once per frame
    void Update()
    {
        // Any volume set directly on a player is overwritten here on the next frame.
        mSE.SetVolume(mSEVolume);
        mBGM.SetVolume(mBGMVolume);
    }

    public void PlayBGM(int no)
    {
        mBGM.Stop();
        mBGM.Play(no, true);
    }

    public bool IsPlayBGM()
    {
        return mBGM.IsPlay();
    }

    public void BGMFade()
    {
        StartCoroutine(FadeOutCoroutine());
    }

    private System.Collections.IEnumerator FadeOutCoroutine()
    {
        float startVolume = mBGMVolume;
        float time = 0f;

        while (time < fadeDuration)
        {
            time += Time.deltaTime;
            float t = time / fadeDuration;
            // With fadeDuration 1.5 and a start of 1, volume is 0.5 after 0.75 s; once time passes
            // the duration the loop ends.
            mBGMVolume = Mathf.Lerp(startVolume, 0f, t);
            yield return null;
        }

        mBGMVolume = 0f;
        Stop(Type.BGM);
        // The BGM is stopped at zero and the old volume is restored, so the next PlayBGM is heard
        // at that level. A second BGMFade during a fade captures the lowered volume as its start.
        mBGMVolume = startVolume;
    }

    public void Stop(SoundManager.Type type)
    {
        if (type == Type.BGM)
        {
            mBGM.Stop();
        }
        if (type == SoundManager.Type.SE)
        {
            mSE.Stop();
        }
    }

    /// <summary>
    /// Each named SE method plays a fixed clip index; together they use 0 to 25 and 38 to 40.
    /// </summary>
    public void SE_Srash()
    {
        mSE.Play(0, false);
    }
    public void SE_Damage()
    {
        mSE.Play(1, false);
    }
    public void DeathSE()
    {
        mSE.Play(2, false);
    }

    public void EnemyDeathSE()
    {
        mSE.Play(3, false);
    }

    public void Jump()
    {
        mSE.Play(4, false);
    }
    public void Coin()
    {
        mSE.Play(5, false);
    }

    public void P_Damage()
    {
        mSE.Play(6, false);
    }

    public void St1GateOpen()
    {
        // Cuts the music before the gate sound.
        Stop(Type.BGM);
        mSE.Play(7, false);
    }

    public void SE_Slash01()
    {
        mSE.Play(8, false);
    }
    public void SE_Slash02()
    {
        mSE.Play(9, false);
    }
    public void SE_Slash03()
    {
        mSE.Play(10, false);
    }

    public void SE_Don()
    {
        mSE.Play(11, false);
    }
    public void SE_Crash()
    {
        mSE.Play(12, false);
    }
    public void SE_PowerUp()
    {
        mSE.Play(13, false);
    }
    public void SE_Fire()
    {
        mSE.Play(14, false);
    }
    public void SE_Dash()
    {
        mSE.Play(15, false);
    }
    public void SE_Slash04()
    {
        mSE.Play(16, false);
    }
    public void SE_kikin()
    {
        mSE.Play(17, false);
    }
    public void SE_BlueSlash()
    {
        mSE.Play(18, false);
    }

    public void SE_Bosu()
    {
        mSE.Play(19, false);
    }
    public void SE_BarrierBreak()
    {
        mSE.Play(20, false);
    }
    public void SE_Shield()
    {
        mSE.Play(21, false);
    }

    //攻撃前兆の音
    public void SE_Enemy_Atk_Warning()
    {
        mSE.Play(22, false);
    }

    public void SE_FireBo()
    {
        mSE.Play(23, false);
    }

    public void SE_BossCircleBeam()
    {
        mSE.Play((int)SE_Type.CircleBeam, false);
    }
    public void SE_St2BossLightning()
    {
        mSE.Play(38, false);
    }
    public void SE_St2BossMuti()
    {
        mSE.Play(39, false);
    }

    public void SE_St2BossMBustAtk()
    {
        mSE.Play(40, false);
    }
    public void SE_VerticalBeam()
    {
        // This zero lasts only until Update restores mSEVolume on the next frame.
        mSE.SetVolume(0f);
        mSE.Play(25, false);
    }

    public void SE_Play(SE_Type no)
    {
        mSE.Play((int)no, false);
    }

    public void SePlayOneShot(SE_Type no)
    {
        mSE.ForcePlayOneShot((int)no);
    }

    public void SePlayOneShot(int no)
    {
        mSE.ForcePlayOneShot(no);
    }

    public void SE_Play(int no)
    {
        mSE.Play(no, false);
    }
}
