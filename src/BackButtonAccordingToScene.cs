/// <summary>
/// Cleared when going back to the main menu; nothing reads it.
/// </summary>
public class BackButtonAccordingToScene
{
    public static bool EnableSelectLevel;
}
