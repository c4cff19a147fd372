/*
 * Holds one weapon's fixed name, display text, price in coins and purchase state; Player builds
 * these per hero and stores the state under a hero-weapon key.
 */
using Soomla.Store;

public class Weapon
{
	private Name _name;
	private string _text;
	private int _price;
	private State _state;

	/// <summary>
	/// Player stores these as their names and parses them back, so renaming a member breaks saved
	/// states.
	/// </summary>
	public enum State { New, Purchased, InUse };

	public Weapon(Name name, string text, int price) {
		this._name = name;
		this.text = text;
		this.price = price;
	}

	public Weapon(Name name, string text, int price, State state) {
		this._name = name;
		this.text = text;
		this.price = price;
		this.state = state;
	}

	public Name name {
		get { return _name; }
	}

	public string text {
		get { return _text; }
		set {  _text = value; }
	}

	public int price {
		get { return _price; }
		set {  _price = value; }
	}

	public State state {
		get { return _state; }
		set {  _state = value; }
	}
	
	#region Weapon Names Enum
	public enum Name {
		None,
		Hand,
		Hoe,
		Fork,
		Dynamite,
		Flamethrower,
		Spray,
		BaseballBat,
		Crossbow,
		Revolver,
		Knife,
		Machete,
		Electroshock,
		Shotgun
	};
	#endregion
}
