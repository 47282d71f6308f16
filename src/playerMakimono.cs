using UnityEngine;

public class playerMakimono : MonoBehaviour
{
    /// <summary>
    /// Both Unity callbacks are empty, so the component does nothing at runtime.
    /// </summary>
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
