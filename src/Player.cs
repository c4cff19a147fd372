/*
 * Keeps the player's persistent progress: coins, total score and, for each of three heroes, their
 * worlds, levels, challenges and weapons. These are mirrored to PlayerPrefs under string keys
 * built from hero, world, level, challenge index or weapon names. Awake keeps one instance alive
 * across scenes, builds the hero, world and weapon tables, selects Burny Piglet in Prison at level
 * 1, then restores completion flags; later calls work on the selected hero and world. Worlds and
 * heroes unlock in a chain, each waiting on the last level of an earlier world. Start wires Soomla
 * store events, OneSignal and Google Play Games sign-in, which reports the total score.
 */
using UnityEngine;
using System.Collections.Generic;
using GooglePlayGames;
using Soomla.Store;
using OneSignalPush;

public class Player : MonoBehaviour {
	public static string leaderboardID = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Static, so it outlives scene loads; Awake uses it to let only the first Player live and to
	/// destroy any later copy.
	/// </summary>
	private static bool initialized = false;

	public Dictionary<Hero.Name, Hero> heroes;

	public GoogleAnalyticsV4 googleAnalytics;
	/// <summary>
	/// Static copy of the inspector-assigned googleAnalytics, set in Awake, through which
	/// SelectWeapon logs its event.
	/// </summary>
	public static GoogleAnalyticsV4 GA;
	
	//--- Public properties ---
	private int _coins;
	/// <summary>
	/// Each assignment writes through to PlayerPrefs but does not call PlayerPrefs.Save; the value
	/// is flushed by a later Save, such as those in the challenge, level and weapon methods.
	/// </summary>
	public int coins {
		get { return _coins; }
		set { 
			_coins = value; 
			PlayerPrefs.SetInt ("coins", value);
		}
	}

	private int _total_score;
	public int total_score {
		get { return _total_score; }
		set { 
			_total_score = value; 
			PlayerPrefs.SetInt ("total_score", value);
		}
	}

	/// <summary>
	/// Not stored in PlayerPrefs, so it starts at 3 whenever the instance is built.
	/// </summary>
	private int _health = 3;
	public int health {
		get { return _health; }
		set { _health = value; }
	}

	private Hero _selectedHero;
	public Hero selectedHero {
		get { return _selectedHero; }
	}

	private World _selectedWorld;
	public World selectedWorld {
		get { return _selectedWorld; }
	}

	/// <summary>
	/// Burny Piglet is always open; Bunny Bell opens once the last level of Burny Piglet's Temple
	/// is completed, and Peter Padington once the last level of Bunny Bell's CityOfEvil is.
	/// </summary>
	public bool IsHeroLocked(Hero.Name hero) {
		if(hero==Hero.Name.BurnyPiglet){
			return false;
		}
		World world = null;
		if (hero == Hero.Name.BunnyBell) {
			world = heroes[Hero.Name.BurnyPiglet].worlds[World.Name.Temple];
		} else if (hero == Hero.Name.PeterPadington) {
			world = heroes[Hero.Name.BunnyBell].worlds[World.Name.CityOfEvil];
		}
		List<Level> levels = world.levels;
		if (levels != null && !levels[levels.Count-1].completed){
			return true;
		}
		return false;
	}

	/// <summary>
	/// Checked against the selected hero: Prison is always open, and each other world waits on the
	/// last level of the world before it, e.g. for Bunny Bell, CityOfEvil stays locked until
	/// DarkFestival's last level is completed.
	/// </summary>
	public bool IsWorldLocked(World.Name world)
	{
		if(world==World.Name.Prison){
			return false;
		}
		World temp_world = null;
		if(selectedHero.name==Hero.Name.BurnyPiglet){
			if(world==World.Name.Graveyard){
				temp_world = selectedHero.worlds[World.Name.Prison];
			} else if(world==World.Name.Temple){
				temp_world = selectedHero.worlds[World.Name.Graveyard];
			}
		}
		if(selectedHero.name==Hero.Name.BunnyBell){
			if(world==World.Name.DarkFestival){
				temp_world = selectedHero.worlds[World.Name.Prison];
			} else if(world==World.Name.CityOfEvil){
				temp_world = selectedHero.worlds[World.Name.DarkFestival];
			}
		}
		if(selectedHero.name==Hero.Name.PeterPadington){
			if(world==World.Name.Laboratory){
				temp_world = selectedHero.worlds[World.Name.Prison];
			} else if(world==World.Name.ForestOfUndead){
				temp_world = selectedHero.worlds[World.Name.Laboratory];
			}
		}
		List<Level> levels = temp_world.levels;
		if (levels != null && !levels[levels.Count-1].completed){
			return true;
		}
		return false;
	}

	public bool IsFinalLevelOfGame() {
		if (selectedHero.name == Hero.Name.PeterPadington &&
		    _selectedWorld.name == World.Name.ForestOfUndead &&
		    _selectedWorld.selectedLevel.number == 8) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// True from level 8 on in the third world of Burny Piglet (Temple) or Bunny Bell (CityOfEvil);
	/// for Peter Padington it always returns false, and IsFinalLevelOfGame covers his last level.
	/// </summary>
	public bool IsFinalLevelForHero() {
		if (_selectedWorld.selectedLevel.number < 8) {
			return false;
		}
		if (selectedHero.name == Hero.Name.BurnyPiglet) {
			if (_selectedWorld.name == World.Name.Temple) {
				return true;
			}
		} else if (selectedHero.name == Hero.Name.BunnyBell) {
			if (_selectedWorld.name == World.Name.CityOfEvil) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Each hero's order is Prison, then the second and third worlds; for the first two heroes the
	/// third world wraps back to Prison, while Peter Padington's ForestOfUndead and any unmatched
	/// pair return None.
	/// </summary>
	public World.Name NextWorld() {
		World.Name curr = _selectedWorld.name;

		if (selectedHero.name == Hero.Name.BurnyPiglet) {
			if (curr == World.Name.Prison) {
				return World.Name.Graveyard;
			} else if (curr == World.Name.Graveyard) {
				return World.Name.Temple;
			} else if (curr == World.Name.Temple) {
				return World.Name.Prison;
			}
		} else if (selectedHero.name == Hero.Name.BunnyBell) {
			if (curr == World.Name.Prison) {
				return World.Name.DarkFestival;
			} else if (curr == World.Name.DarkFestival) {
				return World.Name.CityOfEvil;
			} else if (curr == World.Name.CityOfEvil) {
				return World.Name.Prison;
			}
		} else if (selectedHero.name == Hero.Name.PeterPadington) {
			if (curr == World.Name.Prison) {
				return World.Name.Laboratory;
			} else if (curr == World.Name.Laboratory) {
				return World.Name.ForestOfUndead;
			} else if (curr == World.Name.ForestOfUndead) {
				return World.Name.None;//end of game, send the player to select the next hero
			} 
		}
		return World.Name.None;
	}

	/// <summary>
	/// Any hero other than Burny Piglet, Peter Padington included, yields Peter Padington.
	/// </summary>
	public Hero NextHero() {
		if(selectedHero.name==Hero.Name.BurnyPiglet){
			return heroes[Hero.Name.BunnyBell];
		} else {
			return heroes[Hero.Name.PeterPadington];
		}
	}


	//--- Public methods ---
	public void SelectHero(Hero.Name name)
	{
		_selectedHero = heroes[name];
	}

	/// <summary>
	/// Looks the world up in the selected hero's table, so SelectHero must come first when
	/// switching heroes; a name missing from that table throws KeyNotFoundException.
	/// </summary>
	public void SelectWorld(World.Name name)
	{
		_selectedWorld = selectedHero.worlds[name];
	}

	public void SaveChallengeCompletion(Challenge ch, int index)
	{
		ch.previously_completed = true;
		// Key is hero-world-level-index, e.g. "BunnyBell-Prison-3-0" for the first challenge of
		// level 3; index must be the challenge's position in level.challenges, because Awake reads
		// the flags back in that order.
		string key = string.Format("{0}-{1}-{2}-{3}", _selectedHero.name.ToString(), _selectedWorld.name.ToString(), _selectedWorld.selectedLevel.number, index);
		PlayerPrefs.SetInt(key, 1);
		PlayerPrefs.Save ();
	}

	public void ClearChallengeCompletion() {
		if (_selectedWorld.selectedLevel!=null) {
			_selectedWorld.selectedLevel.ClearChallengeCompletion();
		}
	}

	public bool CheckLevelCompletion(bool rerun)
	{
		bool levelComplete = false;
		if (_selectedWorld.selectedLevel!=null) {
			Level curr_level = _selectedWorld.selectedLevel;
			bool was_completed = curr_level.completed;
			levelComplete = curr_level.CheckLevelCompletion(rerun, this);
			// Saves the hero-world-level key, e.g. "BurnyPiglet-Temple-8", only on a first
			// completion outside a rerun; Awake reads the same key to restore level.completed.
			if (!was_completed && levelComplete && !rerun) {//if not re-running level, save completed level
				string key = string.Format( "{0}-{1}-{2}", 
				                     _selectedHero.name.ToString(),
				                     _selectedWorld.name.ToString(),
				                     curr_level.number.ToString());
				PlayerPrefs.SetInt(key, 1);
				PlayerPrefs.Save ();
			}
		}
		return levelComplete;
	}

	public void AddHero(Hero hero)
	{
		heroes.Add(hero.name, hero);
	}

	private void AddWeapon(Hero hero, Weapon.Name name, string text, int price, Weapon.State defaultState = Weapon.State.New) {
		Weapon weapon = new Weapon(name, text, price, defaultState);
		string key = string.Format("{0}-{1}", hero.name.ToString(), name.ToString());
		// The saved state name, or defaultState on first run, replaces the constructor's state;
		// Enum.Parse throws if the stored string is not a State member name, and a weapon saved as
		// InUse becomes the hero's selected weapon.
		string stateString = PlayerPrefs.GetString(key, defaultState.ToString());
		Weapon.State state = (Weapon.State)System.Enum.Parse(typeof(Weapon.State), stateString);
		weapon.state = state;
		hero.AddWeapon(weapon);
		if (weapon.state == Weapon.State.InUse) {
			hero.SelectWeapon(name);
		}
	}

	public void ChangeWeaponState(Weapon weapon, Weapon.State state) {
		if (_selectedHero==null) {
			return;
		}
		if (weapon==null) {
			weapon = _selectedHero.selectedWeapon;
		}
		if(weapon==null){
			return;
		}
		weapon.state = state;
		string key = string.Format("{0}-{1}", _selectedHero.name.ToString(), weapon.name.ToString());
		PlayerPrefs.SetString(key, state.ToString());	
		PlayerPrefs.Save ();
	}

	public void SelectWeapon(Weapon.Name weapon) {
		// Order matters: the old selected weapon is stored as Purchased before the switch, then
		// the new one as InUse, so the saved InUse state follows the current weapon and AddWeapon
		// reselects it on the next launch.
		ChangeWeaponState(null, Weapon.State.Purchased);
		_selectedHero.SelectWeapon(weapon);
		ChangeWeaponState(null, Weapon.State.InUse);
		GA.LogEvent(new EventHitBuilder()
			.SetEventCategory("Selection")
			.SetEventAction("Weapon Selected")
			.SetEventLabel(weapon.ToString())
			);
	}

	/// <summary>
	/// Picks the dearest New weapon the coins cover that costs more than the current one, or None;
	/// e.g. Bunny Bell holding the Hand (500) with 6000 coins: Spray 3000 and Baseball Bat 5000
	/// qualify, Crossbow 8000 does not, so BaseballBat is returned.
	/// </summary>
	public Weapon.Name BestAffordableWeapon() {
		int selectedWeaponPrice = _selectedHero.selectedWeapon.price;
		int bestPrice = 0;
		Weapon.Name bestName = Weapon.Name.None;
		foreach(Weapon w in _selectedHero.weapons.Values){
			if(w.state==Weapon.State.New && w.price <= this.coins && w.price>selectedWeaponPrice && w.price>bestPrice){
				bestName = w.name;
				bestPrice = w.price;
			}
		}
		return bestName;
	}

//--- Events ---
	public void onSoomlaStoreInitialized(){

	}

	public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded) {		
		Debug.Log("Soomla Currency Balance: " + balance+" / Added: "+amountAdded);
		GUISoundPool.instance.PlayCash();
		// Adds the change, not the store balance, to coins; the setter writes the new total to
		// PlayerPrefs.
		coins += amountAdded;
	}
	
	public void onMarketItemsRefreshFinished(List<MarketItem> marketItems) {		
		Debug.Log("Soomla Market Items: " + marketItems.Count);
	}

	static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive) {
	}

	void Start() {
		//--- SOOMLA ---
		StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
		StoreEvents.OnCurrencyBalanceChanged += onCurrencyBalanceChanged;	
		StoreEvents.OnMarketItemsRefreshFinished += onMarketItemsRefreshFinished;
		SoomlaStore.Initialize(new IAPAssets());
		//--- OneSignal ---
		OneSignal.Init("YOUR_ONESIGNAL_APP_ID", "YOUR_GOOGLE_PROJECT_NUMBER", HandleNotification);
		//--- GooglePlayGames ---
		GooglePlayGames.PlayGamesPlatform.Activate();
		SocialAuthenticate();
	}

	public void SocialAuthenticate() {
		Social.localUser.Authenticate(ProcessAuthentication);
	}

	 void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Social API authenticated.");
			ReportScore(total_score);
		} else {
			Debug.Log ("Social API login failed.");
		}
	}

	/// <summary>
	/// Reports first so the board includes the latest total; ReportScore does nothing when the user
	/// is not signed in.
	/// </summary>
	public void ShowLeaderboard () {
		ReportScore(total_score);
		PlayGamesPlatform.Instance.ShowLeaderboardUI (leaderboardID); 
	}

	public void ReportScore (int score) {
		if (!Social.localUser.authenticated) {
			return;
		}
		Debug.Log ("Report score " + score + " on leaderboard " + leaderboardID);
		Social.ReportScore (score, leaderboardID, delegate(bool success) {
			Debug.Log ((success) ? "Score Reported" : "Failed to report score");
		});
	}

	void Awake() {
		Debug.Log ("Player Awake");
		// The first instance survives scene loads; any later Player destroys itself and returns
		// before touching heroes or GA, so the first instance's data stays in place.
		if (!initialized) {
			DontDestroyOnLoad(gameObject);	
			initialized = true;
		} else {
			Destroy(gameObject);
			return;	
		}
		Debug.Log ("Player INIT");
		heroes = new Dictionary<Hero.Name, Hero>();
		GA = googleAnalytics;
		//--- Setup --
		Hero hero1 = new Hero(Hero.Name.BurnyPiglet, "Burny Piglet");
		Hero hero2 = new Hero(Hero.Name.BunnyBell, "Bunny Bell");
		Hero hero3 = new Hero(Hero.Name.PeterPadington, "Dr. Peter Padington");
		AddHero(hero1);
		AddHero(hero2);
		AddHero(hero3);

		World world1_h1 = new World(World.Name.Prison);
		World world2_h1 = new World(World.Name.Graveyard);
		World world3_h1 = new World(World.Name.Temple);
		World world1_h2 = new World(World.Name.Prison);
		World world2_h2 = new World(World.Name.DarkFestival);
		World world3_h2 = new World(World.Name.CityOfEvil);
		World world1_h3 = new World(World.Name.Prison);
		World world2_h3 = new World(World.Name.ForestOfUndead);
		World world3_h3 = new World(World.Name.Laboratory);
		hero1.AddWorld(world1_h1);
		hero1.AddWorld(world2_h1);
		hero1.AddWorld(world3_h1);
		hero2.AddWorld(world1_h2);
		hero2.AddWorld(world2_h2);
		hero2.AddWorld(world3_h2);
		hero3.AddWorld(world1_h3);
		hero3.AddWorld(world2_h3);
		hero3.AddWorld(world3_h3);

		ChallengeList.Fill(world1_h1, Hero.Name.BurnyPiglet);
		ChallengeList.Fill(world2_h1, Hero.Name.BurnyPiglet);
		ChallengeList.Fill(world3_h1, Hero.Name.BurnyPiglet);
		ChallengeList.Fill(world1_h2, Hero.Name.BunnyBell);
		ChallengeList.Fill(world2_h2, Hero.Name.BunnyBell);
		ChallengeList.Fill(world3_h2, Hero.Name.BunnyBell);
		ChallengeList.Fill(world1_h3, Hero.Name.PeterPadington);
		ChallengeList.Fill(world3_h3, Hero.Name.PeterPadington);
		ChallengeList.Fill(world2_h3, Hero.Name.PeterPadington);

		AddWeapon(hero1, Weapon.Name.Hand, "Hand", 500, Weapon.State.InUse);
		AddWeapon(hero1, Weapon.Name.Hoe, "Hoe", 2000, Weapon.State.New);
		AddWeapon(hero1, Weapon.Name.Fork, "Fork", 4000, Weapon.State.New);
		AddWeapon(hero1, Weapon.Name.Dynamite, "Dynamite", 7000, Weapon.State.New);
		AddWeapon(hero1, Weapon.Name.Flamethrower, "Flamethrower", 10000, Weapon.State.New);
		// Falls back to the Hand when no weapon's saved state was InUse.
		if (hero1.selectedWeapon==null) {
			hero1.SelectWeapon(Weapon.Name.Hand);
		}

		AddWeapon(hero2, Weapon.Name.Hand, "Hand", 500, Weapon.State.InUse);
		AddWeapon(hero2, Weapon.Name.Spray, "Spray", 3000, Weapon.State.New);
		AddWeapon(hero2, Weapon.Name.BaseballBat, "Baseball Bat", 5000, Weapon.State.New);
		AddWeapon(hero2, Weapon.Name.Crossbow, "Crossbow", 8000, Weapon.State.New);
		AddWeapon(hero2, Weapon.Name.Revolver, "Revolver", 11000, Weapon.State.New);
		if (hero2.selectedWeapon==null) {
			hero2.SelectWeapon(Weapon.Name.Hand);
		}

		AddWeapon(hero3, Weapon.Name.Hand, "Hand", 500, Weapon.State.InUse);
		AddWeapon(hero3, Weapon.Name.Knife, "Knife", 4000, Weapon.State.New);
		AddWeapon(hero3, Weapon.Name.Machete, "Machete", 6000, Weapon.State.New);
		AddWeapon(hero3, Weapon.Name.Electroshock, "Electroshock", 9000, Weapon.State.New);
		AddWeapon(hero3, Weapon.Name.Shotgun, "Shotgun", 15000, Weapon.State.New);
		if (hero3.selectedWeapon==null) {
			hero3.SelectWeapon(Weapon.Name.Hand);
		}

		SelectHero(Hero.Name.BurnyPiglet);
		SelectWorld(World.Name.Prison);
		selectedWorld.SelectLevel(1);

		// 200 coins on first run; going through the setters writes both values straight back to
		// PlayerPrefs.
		coins = PlayerPrefs.GetInt ("coins", 200);
		total_score = PlayerPrefs.GetInt ("total_score", 0);

		// Restores progress for every level of every world of every hero: a nonzero
		// hero-world-level key marks the level completed, and each challenge reads that key plus
		// its index.
		foreach(Hero hero in heroes.Values){
			foreach(World world in hero.worlds.Values){
				foreach(Level level in world.levels){
					string key = string.Format("{0}-{1}-{2}", hero.name.ToString(), world.name.ToString(), level.number);
					int completed = PlayerPrefs.GetInt (key, 0);
					if (completed == 0) {
						level.completed = false;
					} else {
						level.completed = true;
					}
					int index = 0;
					foreach(Challenge ch in level.challenges){
						string keych = string.Format("{0}-{1}-{2}-{3}", hero.name.ToString(), world.name.ToString(), level.number, index);
						int chcompleted = PlayerPrefs.GetInt (keych, 0);
						if (chcompleted == 0) {
							ch.previously_completed = false;
						} else {
							ch.previously_completed = true;
						}
						index++;
					}
				}
			}
		}
	}

}
