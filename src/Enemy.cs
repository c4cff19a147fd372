/// <summary>
/// Wraps one enemy kind from the Name enum. Enum.Parse in challenge setup only accepts members of
/// that enum, so the enum lists every enemy a challenge can target.
/// </summary>
public class Enemy {
	private Name _name;
    public enum Name
    {
		None,
		Beggar,
		Hooligan, Robber, Thug,
        RazorKiller, InnocentGirl, NightWolf, Witch,
		Bat,DarkAngel,Vampire,Worm,
        Phantom,Reaper,Skeletor,Zombie,
		Brainiac,Madman, Surgeon,
		Doctor,Nurse,Patient,Spider,
		Daemon,KarateKid,Monk,Mummy,
    }
    public Enemy(Name name) {
		_name=name;
	}
	public Name name{get{return _name;}}
}

public static class EnemyExtensions
{
    /// <summary>
    /// Handles the irregular plurals, such as Mummy to Mummies; any other name just gains an s, so
    /// Daemon becomes Daemons.
    /// </summary>
    public static string Plural(this Enemy.Name name)
    {
        if (name == Enemy.Name.Madman) { return "Madmen"; }
        if (name == Enemy.Name.Mummy) { return "Mummies"; }
		if (name == Enemy.Name.NightWolf) { return "NightWolves"; }
		if (name == Enemy.Name.Witch) { return "Witches"; }
        return name.ToString() + "s";
    }
}
