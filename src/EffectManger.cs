/*
 * Singleton that spawns visual-effect prefabs. Awake publishes the instance through Ins, and Start
 * loads every prefab from Resources, so Create works only after Start has run. Create maps a
 * request's type to a prefab and places it at the request transform's position with that
 * transform's local scale, mirrored on X if asked. It can also parent the effect, briefly freeze
 * its Animator through HitStop, and either destroy it after one second or return it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectManger : MonoBehaviour
{
    public static EffectManger Ins;

    public enum EffectType
    {
        None = 0,
        Splash,
        Slash,
        Explotion,
        UperSlash,
        BarrierBreak,
        SakuraCircle,
        CircleAttract,
        ExplotionSmokeGreen,
        RockDebris,
        RockCrasch,
        UnitLifeFire,
        AtkWarning,
        Slash03,
        Thunder,
        ThunderWarp,
        Anger,
    }

    /// <summary>
    /// Request passed to Create. trans supplies position, scale and, with isParent, the parent.
    /// hitStopSec acts only as a flag: any value above zero triggers the same fixed 0.2 s freeze.
    /// </summary>
    public class EffectSetInfo
    {
        public EffectType type;
        public Transform trans;
        public bool isAutoDestroy;
        public bool isParent;
        public bool isHrizontalFlip;
        public float hitStopSec;
    }

    EffectSetInfo mInfo = null;


    /// <summary>
    /// These fields are not serialized, so they stay null until Start loads them from Resources.
    /// </summary>
    [System.NonSerialized]
    public GameObject mSlash01;
    [System.NonSerialized]
    public GameObject mSplashEff;
    [System.NonSerialized]
    public GameObject mExplotion;
    [System.NonSerialized]
    public GameObject mUperSplash;
    [System.NonSerialized]
    public GameObject mSakuraCircle;

    [System.NonSerialized]
    public GameObject mCircleAttract;

    [System.NonSerialized]
    public GameObject mSmokeA;

    [System.NonSerialized]
    public GameObject mRockDebris;
    [System.NonSerialized]
    public GameObject mRockParticle;

    [System.NonSerialized]
    public GameObject mFireLit;

    [System.NonSerialized]
    public GameObject mPreAtkEffect;

    [System.NonSerialized]
    public GameObject mSlash03;
    [System.NonSerialized]
    public GameObject mThunder;
    [System.NonSerialized]
    public GameObject mThunderWarp;
    [System.NonSerialized]
    public GameObject mAnGerIcon;
    [System.NonSerialized]
    public GameObject mBarrierBreak;


    // Use this for initialization
    void Start ()
    {
        mSlash01 = Resources.Load("Pref/effect/slashHorizon1") as GameObject;
        mSplashEff = Resources.Load("Pref/effect/splash") as GameObject;
        mExplotion = Resources.Load("Pref/effect/explotion2") as GameObject;
        mUperSplash = Resources.Load("Pref/effect/uperSplash") as GameObject;
        mSakuraCircle = Resources.Load("Pref/effect/sakuraEffect") as GameObject;
        mCircleAttract = Resources.Load("Pref/effect/circleAttract") as GameObject;

        mSmokeA = Resources.Load("Pref/effect/smokeA") as GameObject;

        mRockDebris = Resources.Load("Pref/effect/Rockdebris") as GameObject;
        mRockParticle = Resources.Load("Pref/effect/RockCrack") as GameObject;

        mFireLit = Resources.Load("Pref/effect/fireLit_0") as GameObject;

        mPreAtkEffect = Resources.Load("Pref/effect/warnig") as GameObject;

        mSlash03 = Resources.Load("Pref/effect/slashEffect03") as GameObject;

        mThunder = Resources.Load("Pref/effect/Thunder") as GameObject;
        mThunderWarp = Resources.Load("Pref/effect/ThunderWarp") as GameObject;

        mAnGerIcon = Resources.Load("Pref/effect/angerIcon") as GameObject;

        mBarrierBreak = Resources.Load("Pref/effect/barrierBreak") as GameObject;
    }
    /// <summary>
    /// Awake runs before Start, so other scripts can read Ins in their own Start, but the prefab
    /// fields are not loaded yet at that point.
    /// </summary>
    void Awake()
    {
        Ins = this;
        Init();
    }
    void Init() 
    {

    }

	public GameObject Create(EffectSetInfo info) 
    {
        mInfo = info;
        GameObject obj = null;
        Vector3 pos = info.trans.position;
        Vector3 scale = info.trans.localScale;
        switch (info.type)
        {
            // None is the only value that returns early, skipping scaling, parenting and
            // destruction. Each other enum value has a case here; a new value without one would
            // leave obj null for the steps below.
            case EffectType.None: return null;
            case EffectType.Slash:       obj =  Util.Instans(mSlash01,pos);break;
            case EffectType.Splash:     obj = Util.Instans(mSplashEff,pos);break;
            case EffectType.Explotion:  obj = Util.Instans(mExplotion,pos);break;
            case EffectType.UperSlash:  obj = Util.Instans(mUperSplash, pos);break;
            case EffectType.SakuraCircle:  obj = Util.Instans(mSakuraCircle, pos); break;
            case EffectType.CircleAttract: obj = Util.Instans(mCircleAttract, pos); break;
            case EffectType.ExplotionSmokeGreen: obj = Util.Instans(mSmokeA, pos); break;
            case EffectType.RockDebris: obj = Util.Instans(mRockDebris, pos); break;
            case EffectType.RockCrasch: obj = Util.Instans(mRockParticle, pos); break;
            case EffectType.UnitLifeFire: obj = Util.Instans(mFireLit, pos); break;
            case EffectType.AtkWarning: obj = Util.Instans(mPreAtkEffect, pos); break;
            case EffectType.Slash03: obj = Util.Instans(mSlash03, pos); 
                // Random.Range with int arguments excludes the upper bound, so the Z rotation is 0
                // to 359 degrees.
                obj.transform.Rotate(new Vector3(0,0,Random.Range(0,360)));
                break;

            case EffectType.Thunder: obj = Util.Instans(mThunder, pos); 
                break;
            case EffectType.ThunderWarp: obj = Util.Instans(mThunderWarp, pos); break;
            case EffectType.Anger: obj = Util.Instans(mAnGerIcon, pos); break;
            case EffectType.BarrierBreak: obj = Util.Instans(mBarrierBreak, pos);
                // BarrierBreak is the only effect that also plays a sound.
                SoundManager.Ins.SE_BarrierBreak(); 
                break;
        }

        if (info.isHrizontalFlip) 
        {
            // Negates the source transform's X scale, so 1.5 becomes -1.5. In both branches the
            // effect takes the source's scale instead of keeping the prefab's own.
            scale.x *= -1;
            obj.transform.localScale = scale;
        }
        else 
        {
            obj.transform.localScale = scale;
        }
        if (info.isParent) 
        {
            obj.transform.parent = info.trans;
        }

        if(info.hitStopSec >0) 
        {
            Animator anim = obj.GetComponent<Animator>();
            // Started by name, so the string must match the HitStop method's name, and the
            // coroutine runs on this manager rather than on the effect.
            StartCoroutine("HitStop", obj);
        }

        if (info.isAutoDestroy) 
        {
            // Auto-destroyed effects disappear one second later regardless of animation length,
            // and the caller gets null instead of the object.
            Destroy(obj, 1);
            return null;
        }
        else 
        {
            return obj;
        }
    }

    /// <summary>
    /// Sets the effect's Animator speed to 0, then to 1 after 0.2 s of unscaled time, so the pause
    /// still ends when Time.timeScale is 0. The prefab needs an Animator, and speed is restored to
    /// 1 rather than to any earlier value.
    /// </summary>
    IEnumerator HitStop(GameObject obj)
    {
        Animator mAnim = obj.GetComponent<Animator>();
        mAnim.speed = 0;
        yield return new WaitForSecondsRealtime(0.2f);//0.2秒待機
        mAnim.speed = 1;
    }
}
