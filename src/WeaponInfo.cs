/// <summary>
/// Flags cleared whenever the weapon on show changes; nothing reads them.
/// </summary>
public class WeaponInfo
{
    public static bool Up, Down;
}
