/*
 * Holds one world's levels in a list, its best score and the currently selected level.
 */
using UnityEngine;
using System.Collections.Generic;
using Soomla.Store;

public class World
{
	private Name _name;
	private int _bestScore;
	private Level _selectedLevel;
	private List<Level> _levels = new List<Level>();

	public World(Name name){
		this._name = name;
	}

	#region World Names Enum
	public enum Name {
		None,
		CityOfEvil,
		DarkFestival,
		ForestOfUndead,
		Graveyard,
		Laboratory,
		Prison,
		Temple
	};
	#endregion

	public Name name {
		get { return _name; }
	}

	public int bestScore {
		get { return _bestScore; }
		set {  _bestScore = value; }
	}

	public List<Level> levels {
		get { return _levels; }
	}

	public Level selectedLevel {
		get { return _selectedLevel; }
	}

	public void AddLevel(Level level) {
		levels.Add(level);
	}

	/// <summary>
	/// Levels are numbered from 1: SelectLevel(1) picks levels[0], and a number outside 1 to Count
	/// throws ArgumentOutOfRangeException.
	/// </summary>
	public void SelectLevel(int level) {
		_selectedLevel = levels[level-1];
	}
}
