/*
 * Declares a single static InputAxis array that all code using InputManager shares.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.InputSystem.UI;

public static partial class InputManager
{
    public static InputManager.InputAxis[] Config;
}
