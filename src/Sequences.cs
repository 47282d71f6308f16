/*
 * Builds one DOTween sequence on start in which the target rises while rotating and then flattens,
 * while a sideways move spans the whole timeline; the sequence then plays four times, alternating
 * direction.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour
{
    public Transform target;    // 対象
    void Start()
    {
        // 上に移動・回転させて平たくしてループさせる
        Sequence sequence = DOTween.Sequence();                                // シーケンスのセット
        sequence.Append(target.DOMoveY(2f, 1));                                 // 上に移動
        sequence.Join(target.DORotate(new Vector3(0, 135, 0), 1f));            // 移動と同時に回転
        sequence.Append(target.DOScaleY(0.2f, 1f));                             // 平べったくする
        // Duration() is 2 seconds here (two appended 1-second steps), so inserting at 0 makes the
        // X move cover the whole sequence.
        sequence.Insert(0, target.DOMoveX(4f, sequence.Duration()).SetRelative());          // シーケンス全体の時間でX方向に移動
        sequence.SetLoops(4, LoopType.Yoyo);                                         // ループ
    }
}
