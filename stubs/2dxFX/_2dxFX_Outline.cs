// Stand-in for the 2DxFX outline effect component: keeps its values, draws nothing.
using UnityEngine;

public class _2dxFX_Outline : MonoBehaviour
{
    public float _OutLineSpread = 0.004f;
    public Color _ColorX = Color.white;
}
