using UnityEngine;

//----------------------------------------
//! @brief 　         火の演出設計書
//!
//|---------------|-----------------------------|
//| タイトル      | 火の演出                    |
//|---------------|-----------------------------|
//| プロジェクト名| FAITH                       |
//| ファイル名    | stoneLight.cs				|
//| クラス名      | stoneLight            		|
//| 処理名        | stoneLight                  |
//| 入力条件      |                             |
//| 参照方法      |                             |
//| 出力条件      |                             |
//|---------------|-----------------------------|
//----------------------------------------
public class stoneLight : MonoBehaviour
{
    // Start is called before the first frame update
    private GameObject fireObj;
    void Start()
    {
        fireObj = transform.GetChild(0).gameObject;
        fireObj.SetActive(false);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Lights once; later touches do nothing while the fire stays active.
        if (!fireObj.activeSelf)
        {
            // Only colliders tagged "Player" light it.
            if (collision.tag == "Player")
            {
                fireObj.SetActive(true);
                SoundManager.Ins.SE_FireBo();
            }
        }

    }
}
