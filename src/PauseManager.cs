/*
 * Greys out the sprite of the first child when PauseButtonPush is called; Start must have cached
 * that child first.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    GameObject PauseButton;
    void Start()
    {
        PauseButton = transform.GetChild(0).gameObject;
    }

    void Update()
    {
        
    }
    public void PauseButtonPush()
    {
        // Sets mid grey at full alpha; nothing in this class sets the color back.
        PauseButton.GetComponent<SpriteRenderer>().color = new Color(0.5f, 0.5f, 0.5f);
    }
}
