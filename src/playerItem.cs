/*
 * Keeps the player's attack, recovery and skill item slots and applies item use: firing an attack
 * projectile, healing, or passing the use to StatusUIManager. SetItem copies item-type shop
 * entries into the recovery slot. HealItemMax fills that slot from the first shop entry and
 * updates the UI icon.
 */
using UnityEngine;

public class playerItem : MonoBehaviour
{
    public EquipmentDB.ShopItem mAtkItem = new EquipmentDB.ShopItem();
    public EquipmentDB.ShopItem mRecoveryItem = new EquipmentDB.ShopItem();
    public EquipmentDB.ShopItem mSkillItem = new EquipmentDB.ShopItem();
    

    Player mPlayer;
    // Start is called before the first frame update
    void Start()
    {
        mPlayer = GetComponent<Player>();
    }

    /// <summary>
    /// The Unity editor also calls this when the component is added or reset; it zeroes all counts
    /// and the skill item number.
    /// </summary>
    public void Reset()
    {
        mAtkItem.num = 0;
        mRecoveryItem.num = 0;
        mSkillItem.num = 0;
        mSkillItem.no = 0;
        if (StatusUIManager.Ins)
        {
            StatusUIManager.Ins.Reset();
        }
    }

    public int SetItem(EquipmentDB.ShopItem item)
    {
        int result = 0;
        // Entries of any other type are ignored and 0 is returned.
        if (item.type == EquipmentDB.ShopItemType.item)
        {
            mRecoveryItem.num = item.num;
            mRecoveryItem.no = item.no;
            mRecoveryItem.point = item.point;
            mRecoveryItem.type = EquipmentDB.ShopItemType.item;
            result = mRecoveryItem.num;
        }
        
        return result;
    }

    public void HealItemMax(bool animeHide = false)
    {
        StatusUIManager mStatusUIManager = StatusUIManager.Ins;
        if (mStatusUIManager != null)
        {

            int num = SetItem(EquipmentDB.Ins.mShopItemInfo[0]);
            mStatusUIManager.SetIcon(EquipmentDB.Ins.mShopItemInfo[0], num);
        }
    }

    public void debugItemSet(bool animeHide = false)
    {
        StatusUIManager mStatusUIManager = StatusUIManager.Ins;
        if (mStatusUIManager != null)
        {
            SetItem(EquipmentDB.Ins.mShopItemInfo[0]);
            // The UI shows a count of 3 whatever count SetItem stored.
            mStatusUIManager.SetIcon(EquipmentDB.Ins.mShopItemInfo[0],3);
        }
    }

    public bool useAtkItem(bool animeHide = false)
    {
        bool result = false;

        // Returns true whenever the count is positive, even if the slot type is not item and
        // nothing is fired.
        if (mAtkItem.num > 0)
        {
            result = true;
            if (mAtkItem.type == EquipmentDB.ShopItemType.item)
            {
                StatusUIManager.Ins.UseItem(mAtkItem);
                GameObject atkItem00 = Util.Instans(GameManager.Ins.mAtkItem00, mPlayer.mShotPosObj.transform.position);
                // Damage is the item points plus half the player's attack, truncated: 10 points
                // with attack 7 gives 10 + 3 = 13.
                atkItem00.GetComponent<playerBullet>().Setup(mAtkItem.point + (int)(mPlayer.GetAttack() * 0.5f), Player.AtkType.Default);
                // The projectile faces the player's direction by the negative-scale convention and
                // travels that way at 4 units per second.
                atkItem00.transform.localScale = new Vector2(mPlayer.GetLookAt() * -1, 1);
                atkItem00.GetComponent<Rigidbody2D>().velocity = new Vector2(mPlayer.GetLookAt() * 4, 0);
            }
        }

        return result;
    }


    public void useSkilItem(bool animeHide = false)
    {
        StatusUIManager.Ins.UseItem(mSkillItem);
    }

    public void useHealItem(bool animeHide = false)
    {
        if (mRecoveryItem.num > 0)
        {
            if (mRecoveryItem.type == EquipmentDB.ShopItemType.item)
            {
                Util.Instans(GameManager.Ins.mHealEffect, transform.position);
                StatusUIManager.Ins.UseItem(mRecoveryItem);

                mPlayer.Recovery(mRecoveryItem.point);
            }
        }

    }

    public bool IsUseHealItem()
    {
        // Only a count of exactly zero returns false.
        if (mRecoveryItem.num == 0)
        {
            return false;
        }

        return true;
    }

}
