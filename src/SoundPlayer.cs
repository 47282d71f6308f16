/*
 * Wraps one AudioSource and plays clips from audioClipList by index, applying mVolume every frame.
 * Play skips a repeat of the same index while the reset timer runs. Each Play records the index
 * and restarts the timer at RESET_TIME, and Update clears the record once the timer runs out.
 * PlayOneShotSE records the index without restarting the timer, and ForcePlayOneShot ignores the
 * record.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;
public class SoundPlayer : MonoBehaviour
{
    //オーディオクリップ
    public List<AudioClip> audioClipList = new List<AudioClip>();

    //ボリューム
    [Range(0.0f, 1.0f)]
    public float mVolume = 1.0f;

    AudioSource mAudioSouce;

    /// <summary>
    /// Holds the indices played within the current reset window.
    /// </summary>
    List<int> mCallNo = new List<int>();

    public float RESET_TIME = 0.05f;
    float mResetTime = 0.05f;

    public bool mResetIgnore ;//効果音初期化を無視するフラグ

    void Awake()
    {
        mAudioSouce = this.GetComponent<AudioSource>();
    }

    public bool IsPlay()
    {
        return mAudioSouce.isPlaying;
    }
    // Update
    void Update()
    {
        mAudioSouce.volume = mVolume;

        // The timer counts down only while it is nonnegative. On the frame it drops to zero or
        // below, the list is cleared. With RESET_TIME 0.05 at 60 fps, that happens after about
        // three frames.
        if (0.0f <= mResetTime)
        {
            mResetTime -= Time.deltaTime;

            if (mResetTime <= 0.0f)
            {
                mCallNo.Clear();
            }
        }
    }

    public void SetVolume(float vol)
    {
        mVolume = vol;
        mAudioSouce.volume = mVolume;
    }

    // About SE
    // -------------------- -------------------- -------------------- -------------------- --------------------
    //--------------------------------
    // 再生
    //--------------------------------
    public void PlayOneShotSE(int no)
    {
        mAudioSouce.PlayOneShot(audioClipList[no]);
        mCallNo.Add(no);
    }

    public void Play(int no, bool loop = false)
    {
        // Setting mResetIgnore turns off the duplicate check. Otherwise the check applies only
        // while the timer is positive.
        if (mResetIgnore==false && 0f < mResetTime)
        {
            if (mCallNo.Contains(no))//同一フレーム複数なりならないように。
            {
                return;
            }
        }

        mAudioSouce.loop = loop;
        // A looping clip replaces the source's clip and restarts it. A one-shot plays over the
        // source without changing its clip.
        if (loop)
        {
            mAudioSouce.clip = audioClipList[no];
            mAudioSouce.Play();
        }
        else
        {
            mAudioSouce.PlayOneShot(audioClipList[no]);
        }
        mCallNo.Add(no);
        mResetTime = RESET_TIME;
    }

    public void ForcePlayOneShot(int no)//重複再生ok
    {
        mAudioSouce.PlayOneShot(audioClipList[no]);
    }

    public void Stop()
    {
        mAudioSouce.Stop();
    }

}
