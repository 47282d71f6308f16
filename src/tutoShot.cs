using UnityEngine;

public class tutoShot : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Spins 20 degrees per frame around Z, so the speed depends on frame rate.
        transform.Rotate(new Vector3 (0,0,20));
    }
}
