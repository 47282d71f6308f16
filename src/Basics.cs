/*
 * On start, initializes DOTween and sets two cubes moving back and forth forever by the same
 * offset, one through the DOMove shortcut and one through a generic getter/setter tween.
 */
using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour
{
    public Transform cubeA;    // Translate、LookAt、ScaleX
    public Transform cubeB;    // Move、ScaleY
    void Start()
    {
        // DOTween初期化
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // DOMoveのセットページ
        // cubeAの1秒で-2mいどうする処理
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // 上と同じようなの（Transform functions compatibility files）
        // cubeBの1秒で-2mいどうする処理
        DOTween.To(
            () => cubeB.position,            // 何を
            (x) => cubeB.position = x,        // どうする
        new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);//何秒で
    }
}
