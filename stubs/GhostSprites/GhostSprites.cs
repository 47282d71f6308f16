// Stand-in for the GhostSprites after-image asset: keeps its trail size, draws nothing.
using UnityEngine;

public class GhostSprites : MonoBehaviour
{
    public int trailSize;
}
