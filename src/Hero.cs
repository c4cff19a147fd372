/*
 * Holds one playable hero's state: its worlds, weapons and skill levels in dictionaries, the
 * selected weapon, and an energy value.
 */
using System.Collections.Generic;

public class Hero
{
	public enum Skill
	{
		Energy,
		Jump,
		Health,
		Attack
	}

	public enum Name
	{
		None,
		BurnyPiglet,
		BunnyBell,
		PeterPadington
	}

	private Weapon _selectedWeapon;
	private Dictionary<World.Name, World> _worlds = new Dictionary<World.Name, World>();
	private Dictionary<Weapon.Name, Weapon> _weapons = new Dictionary<Weapon.Name, Weapon>();
	private Dictionary<Skill, int> _skills = new Dictionary<Skill, int>();
	public Dictionary<World.Name, World> worlds { get { return _worlds; } }
	public Dictionary<Weapon.Name, Weapon> weapons { get { return _weapons; } }
	public Dictionary<Skill, int> skills { get { return _skills; } }
	public Weapon selectedWeapon { get { return _selectedWeapon; } }

	private Name _name;
	public Name name { get { return _name; } }

	private string _text;
	public string text { get { return _text; } }

    /// <summary>
    /// Starts at 3 like the Energy skill, but it is a separate field that this class never links to
    /// skills.
    /// </summary>
    private int _energy = 3;
    public int energy
    {
        get { return _energy; }
        set { _energy = value; }
    }

	public Hero(Name name, string text)
	{
		_name = name;
		_text = text;
		skills.Add (Skill.Energy, 3);
		skills.Add (Skill.Jump, 0);
		skills.Add (Skill.Health, 3);
		skills.Add (Skill.Attack, 0);
	}

	public void AddWorld(World world)
	{
		// Dictionary.Add throws ArgumentException if a world with the same name was added already.
		worlds.Add (world.name, world);
	}
	
	public void AddWeapon(Weapon weapon)
	{
		weapons.Add (weapon.name, weapon);
	}
	
	public void SelectWeapon(Weapon.Name name)
	{
		// Uses the indexer, so the weapon must be added with AddWeapon first or
		// KeyNotFoundException is thrown.
		_selectedWeapon = weapons [name];
	}
}
