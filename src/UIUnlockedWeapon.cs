/// <summary>
/// Passes the weapon's enum name to SetUnlocked, or null for None.
/// </summary>
public class UIUnlockedWeapon : UIUnlocked
{
    public void SetUnlockedWeapon(Weapon.Name weapon)
    {
        SetUnlocked(weapon != Weapon.Name.None ? weapon.ToString() : null);
    }
}
