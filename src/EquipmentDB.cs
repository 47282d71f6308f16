/*
 * Singleton holding the shop's item table. Awake publishes the instance and loads an icon sprite
 * for each of the first mShopItemNum entries, using the food icon for item-type entries.
 * GetShopItem returns one of those entries at random.
 */
using UnityEngine;

public class EquipmentDB : MonoBehaviour
{
    public static EquipmentDB Ins;
    public enum ShopItemType
    {
        item = 0,
        skill,
        max,
    }

    public class ShopItem
    {
        public ShopItemType type;
        public int num;//番号
        public int no;//DB番号
        public string uiName;
        public string description;
        public string name;
        public int point;
        public Sprite spriteSouce;
        public int val;
        public bool Flag;
        public float CoolTime;
        public float EffectTime;

        /// <summary>
        /// Marks an empty slot: no is -1 and type is max, which lies outside the real item and
        /// skill types.
        /// </summary>
        public ShopItem() 
        {
            num = 0;
            no = -1;
            type = ShopItemType.max;
            point = 0;
            spriteSouce = null;
            val = 0;
            uiName = "no";
            name = "no";
        }
        public ShopItem(int _num, int _no, ShopItemType _type,int _point,string _name,string _uiname,string _descText,int _val,float _coolTime,float _effect) 
        {
            num = _num;
            no = _no;
            type = _type;
            point = _point;
            name = _name;
            uiName = _uiname;
            description = _descText;
            val = _val;
            spriteSouce = null;
            Flag = false;
            CoolTime = _coolTime;
            EffectTime = _effect;
        }

        /// <summary>
        /// Copies only no, num, point and type into item. Names, text, sprite, values and timings
        /// on item are left unchanged.
        /// </summary>
        public void copy(ref ShopItem item) 
        {
            item.no = no;
            item.num = num;
            item.point = point;
            item.type = type;
        }

    }

    /// <summary>
    /// Must not exceed mShopItemInfo's length, because both Awake's loop and GetShopItem's random
    /// pick index with it.
    /// </summary>
    const int mShopItemNum = 1;
    static string OnigiriText = "体力回復！\nおいしいよ\n↑キーで購入";
    public ShopItem[] mShopItemInfo = new ShopItem[] 
    {
        //                                         num,no,type        PT, name      ui       info                 val cool效果時間
        new ShopItem(3,0,ShopItemType.item        ,10,"sicon_c01","おにぎり" , OnigiriText    ,20,0,0),
    };

    void Awake()
    {
        Ins = this;

        for(int i =0;i< mShopItemNum; i++) 
        {
            string iconPath = "";
            if(mShopItemInfo[i].type == ShopItemType.item) 
            {
                iconPath = "Pref/shopIcon/item_food";
            }

            mShopItemInfo[i].spriteSouce = Resources.Load<Sprite>(iconPath);
        }
    }


	// Use this for initialization
	void Start ()
    {
    }

    public ShopItem GetShopItem() 
    {
        // The int overload of Random.Range excludes the maximum, so with mShopItemNum set to 1
        // this always returns entry 0.
        return mShopItemInfo[UnityEngine.Random.Range(0, mShopItemNum)];
    } 
}
