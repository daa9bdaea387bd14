/// <summary>
/// Set when the settings button is pressed; nothing reads it.
/// </summary>
public class CanvasHandler
{
    public static bool Setting_bool;
}
