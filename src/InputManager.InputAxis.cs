public static partial class InputManager
{
    /// <summary>
    /// One entry of the Config axis table.
    /// </summary>
    public class InputAxis
    {
    }
}
