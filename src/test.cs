using UnityEngine;
using DG.Tweening;

public class test : MonoBehaviour
{
    // Start is called before the first frame update
    Vector3 initPos;
    /// <summary>
    /// Holds the first child, so the object must have at least one.
    /// </summary>
    Transform trans;
    void Start()
    {
        initPos = transform.position;
        trans = transform.GetChild(0);
    }
}
