/*
 * Puts an AnimatorOverrideController, based on the Animator's own controller, in charge of the
 * object's Animator, so single clips can be replaced without changing states or transitions.
 * ChangeClip records each layer's current state and then forces an immediate zero-time Animator
 * update.
 */
using UnityEngine;

public class overRideTest : MonoBehaviour
{

    Animator anim;
    public AnimatorOverrideController overrideController;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        // The override must take the original controller as its base before the Animator is
        // switched to it; in the other order, the base read from the Animator would be the
        // override itself.
        overrideController.runtimeAnimatorController = anim.runtimeAnimatorController;
        anim.runtimeAnimatorController = overrideController;
    }

    public void ChangeClip(AnimationClip clip)
    {

        AnimatorStateInfo[] info = new AnimatorStateInfo[anim.layerCount];
        for (int i = 0; i < anim.layerCount; ++i)
        {
            info[i] = anim.GetCurrentAnimatorStateInfo(i);
        }

        // Update(0) evaluates the Animator right away without advancing time.
        anim.Update(0);

        for (int i = 0; i < anim.layerCount; ++i)
        {
        }

    }
}
