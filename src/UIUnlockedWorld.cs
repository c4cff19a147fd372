/// <summary>
/// Passes the world's enum name to SetUnlocked, or null for None.
/// </summary>
public class UIUnlockedWorld : UIUnlocked
{
    public void SetUnlockedWorld(World.Name world)
    {
        SetUnlocked(world != World.Name.None ? world.ToString() : null);
    }
}
