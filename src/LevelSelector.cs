/// <summary>
/// The weapon picked for the next level by its animator number, or -1 when none was picked.
/// </summary>
public class LevelSelector
{
    public static int selectedWeapon = -1;
}
