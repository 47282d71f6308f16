using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;

/// <summary>
/// Logs this object's rotation once at startup; nothing else runs.
/// </summary>
public class shaderTest : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Debug.Log(this.transform.rotation);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
