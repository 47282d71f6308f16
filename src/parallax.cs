/*
 * Moves each background layer opposite to the camera's horizontal motion, scaled by the layer's
 * negated z. Start records the scales. Update eases each layer toward its offset position at
 * smooting × deltaTime per frame. For example, z = -2 gives scale 2, so a camera step of +1
 * targets x - 2.
 */
using UnityEngine;

/// <summary>
/// 視差
/// </summary>
public class parallax : MonoBehaviour
{
    public Transform[] bgs;
    public float smooting = 1f;


    float[] parallaxScales;
    Transform cam;
    Vector3 previousCamPos;

    void Awake()
    {

    }

    void Start()
    {
        cam = GameManager.Ins.mCamera.transform;
        previousCamPos = cam.position;

        parallaxScales = new float[bgs.Length];
        for (int i = 0; i < bgs.Length; i++)
        {
            parallaxScales[i] = bgs[i].position.z * -1;
        }
    }

    void Update()
    {
        for (int i = 0; i < bgs.Length; i++)
        {
            float paraxX = (previousCamPos.x - cam.position.x) * parallaxScales[i];
            float backGroundX = bgs[i].position.x + paraxX;

            Vector3 backGroundPos = new Vector3(backGroundX, bgs[i].position.y, bgs[i].position.z);
            bgs[i].position = Vector3.Lerp(bgs[i].position, backGroundPos, smooting * Time.deltaTime);
        }
        // The camera position is stored after all layers move, so the next frame uses only that
        // frame's camera change.
        previousCamPos = cam.position;
    }
}
