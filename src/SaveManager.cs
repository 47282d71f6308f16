using UnityEngine;

/// <summary>
/// Saves and reads the play data of the current slot with Easy Save, under the stage's slot keys
/// ("Slot1".."Slot3"). The slot is 0 until the save menu picks one. One instance lives across scene
/// loads; the copies built with later scenes remove themselves.
/// </summary>
public class SaveManager : MonoBehaviour
{
    public static SaveManager Ins;

    /// <summary>
    /// What a slot holds: the stage and its checkpoint, the upgrade levels and the money.
    /// </summary>
    public class SaveInfo
    {
        public int CheckPoint;
        public int StageNo;
        public int HPLevel;
        public int SPLevel;
        public int SyurikenLevel;
        public int Money;
    }

    private int mSlotNo = 0;

    void Awake()
    {
        if (Ins != null)
        {
            Destroy(gameObject);
            return;
        }
        Ins = this;
        DontDestroyOnLoad(gameObject);
    }

    private string GetSlotStr(int no)
    {
        return FindObjectOfType<stageManagerBase>().GetSlotStr(no);
    }

    public void SelectSlot(int no)
    {
        mSlotNo = no;
    }

    public bool IsExistSaveInfo(int no)
    {
        return ES3.KeyExists(GetSlotStr(no));
    }

    /// <summary>
    /// An empty slot gives a blank info (stage 0, checkpoint 0).
    /// </summary>
    public SaveInfo GetSaveInfo(int no)
    {
        if (IsExistSaveInfo(no))
        {
            return ES3.Load<SaveInfo>(GetSlotStr(no));
        }
        return new SaveInfo();
    }

    public void DeleteSaveInfo(int no)
    {
        ES3.DeleteKey(GetSlotStr(no));
    }

    public bool IsExistCurentSaveInfo()
    {
        return IsExistSaveInfo(mSlotNo);
    }

    public SaveInfo GetCurrentSaveInfo()
    {
        return GetSaveInfo(mSlotNo);
    }

    /// <summary>
    /// checkPoint is the index into the stage's mChackPoints that a reload starts from.
    /// </summary>
    public void Save(int checkPoint)
    {
        PlayerParameter param = GameManager.Ins.mPlayer.GetParam();

        SaveInfo info = new SaveInfo();
        info.CheckPoint = checkPoint;
        info.StageNo = GameManager.Ins.GetStageNo();
        info.HPLevel = param.GetLevel(PlayerParameter.Type.Hp);
        info.SPLevel = param.GetLevel(PlayerParameter.Type.Sp);
        info.SyurikenLevel = param.GetLevel(PlayerParameter.Type.Syuriken);
        info.Money = param.GetMoney();
        ES3.Save<SaveInfo>(GetSlotStr(mSlotNo), info);

        if (CanvasRoot.Ins != null)
        {
            CanvasRoot.Ins.StartSaveAnime();
        }
    }
}
