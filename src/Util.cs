/*
 * Static helpers: check whether a tag belongs to the player's tags, find objects or components by
 * name, instantiate a prefab at a position with no rotation, and get a unit direction between two
 * points.
 */
using UnityEngine;

public class Util : MonoBehaviour
{
    public static string EquipmentPath = "CSV/vehicle";
    public static bool IsPlayerTypeTag(string tag)
    {
        bool ret = false;
        // Exact, case-sensitive comparison against three tags.
        if (tag == "Player"
            || tag == "PlayerInvin"
            || tag == "PlayerUnit") ret = true;

        return ret;
    }
    public static T GetClass<T>(string Name)
    {
        // Throws if no active object has that name, because Find returns null.
        return GameObject.Find(Name).GetComponent<T>();
    }
    public static GameObject FindObj(string Name)
    {
        return GameObject.Find(Name);
    }
    public static GameObject Instans(Object Pref, Vector3 Pos)
    {
        // The "as" cast gives null if Instantiate returns something other than a GameObject, such
        // as a component clone.
        return Instantiate(Pref, Pos, Quaternion.identity) as GameObject;
    }
    public static GameObject Instans(Object Pref)
    {
        return Instantiate(Pref, Vector2.zero, Quaternion.identity) as GameObject;
    }

    //------出来上がった２Dベクトル
    public static Vector2 DiffVec(Vector2 vecA, Vector2 vecB)
    {
        //差を求める
        Vector2 diff = vecA - vecB;
        // The result points from vecB to vecA; identical inputs give a zero vector, because
        // Normalize leaves very short vectors at zero.
        diff.Normalize();
        return diff;
    }
}
