/*
 * Builds up to nine levels for a world, each with three challenges, from hard-coded rows. Rows are
 * chosen by world and, for the prison only, by hero. Fill is the public entry and passes straight
 * to AddFromCSV, which picks the rows. AddChallanges turns each row into a Level, and AddChallange
 * parses each type, count and target triple into a Challenge appended to that level. A level is
 * handed to the world only after its three challenges and its difficulty are set.
 */
using UnityEngine;
using System;

public class ChallengeList
{
	// CSV FORMAT: number, difficulty, type1,number1,object1, type2, number2, object2, type3, number3, object3
	private static void AddChallange(Level level, string type, string number, string obj)
	{
		// Int32.Parse runs before the type test, so a non-numeric count throws FormatException
		// even for a type that is then ignored. Every reward is (level.number + 1) * 300, and
		// level.number is zero-based, so row 1 gives 300 and row 9 gives 2700. A type other than
		// the three exact, case-sensitive strings adds nothing and raises no error.
		int num = Int32.Parse(number);
		if(type == "Kill")
		{
			// Enum.Parse is case-sensitive here and throws ArgumentException when the target is
			// not an Enemy.Name member, so every Kill target in the tables must match a member
			// name exactly.
			Enemy.Name enemy = (Enemy.Name)Enum.Parse(typeof(Enemy.Name), obj);
			// Plural builds the text, so Kill, 2, Doctor on prison row 1 gives "Kill 2 Doctors"
			// with reward 300.
			level.challenges.Add(new Challenge(string.Format("Kill {0} {1}", num, enemy.Plural()), (level.number + 1) * 300, enemy, num));
		}
		else if (type == "Run")
		{
			// The third field, "Meter" in the tables, is not read for Run or Collect; only the
			// count becomes the target.
			level.challenges.Add(new Challenge(string.Format("Run {0} meters", num.ToString()), (level.number + 1) * 300, Challenge.Type.Distance, num));
		}
		else if(type == "Collect")
		{
			// Collect goals use Challenge.Type.Coins, so prison row 1 yields "Collect 100 coins".
			level.challenges.Add(new Challenge(string.Format("Collect {0} coins", num.ToString()), (level.number + 1) * 300, Challenge.Type.Coins, num));
		}
	}

	/// <summary>
	/// The three triples are added in argument order, which fixes each challenge's index within the
	/// level; difficulty arrives as a double and is stored as a float.
	/// </summary>
	private static void AddChallanges(World w, int number,double difficulty, string t1, string n1,string o1, string t2, string n2, string o2, string t3, string n3, string o3)
	{
		// Row numbers start at 1 while Level numbers start at 0, so row 3 becomes Level 2.
		Level l = new Level(number - 1);
		AddChallange (l, t1, n1, o1);
		AddChallange (l, t2, n2, o2);
		AddChallange (l, t3, n3, o3);
		l.difficulty = (float)difficulty;
		// Runs last so the world receives the level with its challenges and difficulty already in
		// place.
		w.AddLevel (l);
	}

	/// <summary>
	/// Each case calls AddChallanges once per row, in order 1 to 9; a world name without a case
	/// adds no levels.
	/// </summary>
	private static void AddFromCSV(World w, Hero.Name hero)
	{

		switch (w.name) {
		case World.Name.Prison:
			// Only Prison has per-hero tables; the other worlds ignore hero. A Prison world with
			// any other hero, such as None, gets no levels. BunnyBell and PeterPadington begin at
			// higher difficulty, and rows 5 to 9 of BurnyPiglet and BunnyBell are identical.
			if (hero == Hero.Name.BurnyPiglet) {
				// Row 1 yields Level 0 with difficulty 1 and the challenges Kill 2 Doctors,
				// Collect 100 coins and Run 200 meters, each rewarded 300.
				AddChallanges (w, 1, 1.00, "Kill", "2" , "Doctor" , "Collect", "100" , "Coins", "Run"  , "200" , "Meter");
				AddChallanges (w, 2, 2.00, "Kill", "3" , "Spider" , "Kill"   , "2"   , "Patient", "Collect", "150" , "Coins");
				AddChallanges (w, 3, 3.00, "Kill", "2" , "Nurse"  , "Kill"   , "4"   , "Doctor" , "Run"    , "400" , "Meter");
				AddChallanges (w, 4, 4.00, "Kill", "8" , "Patient", "Run"    , "500" , "Meter"  , "Collect", "300" , "Coins");
				AddChallanges (w, 5, 5.00, "Kill", "8" , "Doctor" , "Kill"   , "4"   , "Nurse"  , "Run"    , "600" , "Meter");
				AddChallanges (w, 6, 6.00, "Kill", "10", "Nurse"  , "Kill"   , "6"   , "Spider" , "Collect", "400" , "Coins");
				AddChallanges (w, 7, 7.00, "Kill", "15", "Patient", "Run"    , "800" , "Meter"  , "Collect", "450" , "Coins");
				AddChallanges (w, 8, 8.00, "Kill", "10", "Doctor" , "Kill"   , "10"  , "Patient", "Run"    , "1000", "Meter");
				AddChallanges (w, 9, 9.00, "Kill", "20", "Spider" , "Run"    , "1000", "Meter"  , "Collect", "600" , "Coins");
			} else if (hero == Hero.Name.BunnyBell) {
				AddChallanges (w, 1, 3.00, "Kill", "3" , "Doctor" , "Collect", "200" , "Coins", "Run"  , "200" , "Meter");
				AddChallanges (w, 2, 3.50, "Kill", "4" , "Spider" , "Kill"   , "2"   , "Patient", "Collect", "200" , "Coins");
				AddChallanges (w, 3, 4.00, "Kill", "4" , "Nurse"  , "Kill"   , "4"   , "Doctor" , "Run"    , "400" , "Meter");
				AddChallanges (w, 4, 4.50, "Kill", "8" , "Patient", "Run"    , "500" , "Meter"  , "Collect", "300" , "Coins");
				AddChallanges (w, 5, 5.00, "Kill", "8" , "Doctor" , "Kill"   , "4"   , "Nurse"  , "Run"    , "600" , "Meter");
				AddChallanges (w, 6, 6.00, "Kill", "10", "Nurse"  , "Kill"   , "6"   , "Spider" , "Collect", "400" , "Coins");
				AddChallanges (w, 7, 7.00, "Kill", "15", "Patient", "Run"    , "800" , "Meter"  , "Collect", "450" , "Coins");
				AddChallanges (w, 8, 8.00, "Kill", "10", "Doctor" , "Kill"   , "10"  , "Patient", "Run"    , "1000", "Meter");
				AddChallanges (w, 9, 9.00, "Kill", "20", "Spider" , "Run"    , "1000", "Meter"  , "Collect", "600" , "Coins");
			} else if (hero == Hero.Name.PeterPadington) {
				AddChallanges (w, 1, 5.00, "Kill", "5" , "Doctor" , "Collect", "300" , "Coins", "Run"  , "300" , "Meter");
				AddChallanges (w, 2, 5.50, "Kill", "5" , "Spider" , "Kill"   , "3"   , "Patient", "Collect", "300" , "Coins");
				AddChallanges (w, 3, 6.00, "Kill", "6" , "Nurse"  , "Kill"   , "5"   , "Doctor" , "Run"    , "400" , "Meter");
				AddChallanges (w, 4, 6.50, "Kill", "10", "Patient", "Run"    , "500" , "Meter"  , "Collect", "400" , "Coins");
				AddChallanges (w, 5, 7.00, "Kill", "10", "Doctor" , "Kill"   , "5"   , "Nurse"  , "Run"    , "600" , "Meter");
				AddChallanges (w, 6, 7.50, "Kill", "12", "Nurse"  , "Kill"   , "6"   , "Spider" , "Collect", "550" , "Coins");
				AddChallanges (w, 7, 8.00, "Kill", "18", "Patient", "Run"    , "800" , "Meter"  , "Collect", "650" , "Coins");
				AddChallanges (w, 8, 8.50, "Kill", "10", "Doctor" , "Kill"   , "10"  , "Patient", "Run"    , "1000", "Meter");
				AddChallanges (w, 9, 9.00, "Kill", "20", "Spider" , "Run"    , "1000", "Meter"  , "Collect", "600" , "Coins");
			}
			break;
		case World.Name.Graveyard:
			// From here on the rows are shared by all heroes. An enemy name can appear in several
			// worlds, such as Zombie in the graveyard and the laboratory, and it maps to the same
			// Enemy.Name member each time.
			AddChallanges (w,1,3.00,"Kill","4" ,"Phantom","Run"    ,"300" ,"Meter","Collect"  ,"200" ,"Coins" );
			AddChallanges (w,2,3.50,"Kill","5" ,"Zombie" ,"Kill"   ,"2"   ,"Reaper","Collect"  ,"300" ,"Coins" );
			AddChallanges (w,3,4.00,"Kill","6" ,"Skeletor","Kill"  ,"4"   ,"Phantom","Run"     ,"400" ,"Meter" );
			AddChallanges (w,4,4.50,"Kill","10","Phantom" ,"Run"   ,"500" ,"Meter" ,"Collect"  ,"450" ,"Coins" );
			AddChallanges (w,5,5.00,"Kill","8" ,"Reaper" ,"Kill"   ,"6"   ,"Zombie","Run"      ,"700" ,"Meter" );
			AddChallanges (w,6,6.00,"Kill","10","Skeletor","Kill"  ,"6"   ,"Phantom","Collect" ,"550" ,"Coins" );
			AddChallanges (w,7,7.00,"Kill","15","Reaper" ,"Run"    ,"900" ,"Meter" ,"Collect"  ,"600" ,"Coins" );
			AddChallanges (w,8,8.00,"Kill","10","Phantom","Kill"   ,"10"  ,"Zombie","Run"      ,"1200","Meter" );
			AddChallanges (w,9,9.00,"Kill","20","Skeletor","Run"   ,"1500","Meter","Collect"  ,"800" ,"Coins" );
			break;
		case World.Name.Temple:
			AddChallanges(w,1,5.00,"Kill","6" ,"KarateKid","Run"   ,"400" ,"Meter","Collect"  ,"350" ,"Coins" );
			AddChallanges(w,2,5.50,"Kill","8" ,"Monk"     ,"Kill"  ,"5"   ,"Mummy","Collect"  ,"450" ,"Coins" );
			AddChallanges(w,3,6.00,"Kill","10","Mummy"    ,"Kill"  ,"5"   ,"Monk"  ,"Run"     ,"600" ,"Meter" );
			AddChallanges(w,4,6.50,"Kill","20","KarateKid","Run"   ,"800" ,"Meter" ,"Collect"  ,"500" ,"Coins" );
			AddChallanges(w,5,7.00,"Kill","12","Daemon"   ,"Kill"  ,"12"  ,"Mummy","Run"      ,"1000","Meter" );
			AddChallanges(w,6,7.50,"Kill","15","Mummy"    ,"Kill"  ,"10"  ,"KarateKid","Collect","650" ,"Coins" );
			AddChallanges(w,7,8.00,"Kill","25","Monk"     ,"Run"   ,"1000","Meter" ,"Collect"  ,"800" ,"Coins" );
			AddChallanges(w,8,8.50,"Kill","15","Daemon"   ,"Kill"  ,"12"  ,"Mummy","Run"      ,"1200","Meter" );
			AddChallanges(w,9,9.00,"Kill","30","Mummy"    ,"Run"   ,"1500","Meter" ,"Collect"  ,"1000","Coins" );
			break;
		case World.Name.DarkFestival:
			AddChallanges(w,1,5.00,"Kill","4", "RazorKiller"  ,"Run"       ,"300" ,"Meter","Collect" ,"200","Coins" );
			AddChallanges(w,2,5.50,"Kill","5", "InnocentGirl"  ,"Kill"     ,"2"   ,"Witch","Collect" ,"300","Coins" );
			AddChallanges(w,3,6.00,"Kill","6", "NightWolf"  ,"Kill"        ,"4"   ,"RazorKiller","Run","400","Meter" );
			AddChallanges(w,4,6.50,"Kill","10","Witch"  ,"Run"             ,"500" ,"Meter","Collect" ,"450","Coins" );
			AddChallanges(w,5,7.00,"Kill","8", "NightWolf"  ,"Kill"        ,"6"   ,"InnocentGirl","Run","700","Meter" );
			AddChallanges(w,6,7.50,"Kill","10","RazorKiller"  ,"Kill"      ,"6"   ,"Witch","Collect" ,"550","Coins" );
			AddChallanges(w,7,8.00,"Kill","15","InnocentGirl"  ,"Run"      ,"900" ,"Meter","Collect" ,"600","Coins" );
			AddChallanges(w,8,8.50,"Kill","10","Witch"  ,"Kill"            ,"10"  ,"NightWolf","Run","1200","Meter" );
			AddChallanges(w,9,9.00,"Kill","20","RazorKiller"  ,"Run"       ,"1500","Meter","Collect","800","Coins" );
			break;
		case World.Name.CityOfEvil:
			// Difficulty need not rise on every row; rows 1 and 2 here are both 7.00.
			AddChallanges(w,1,7.00,"Kill","6","Beggar"    ,"Run"          ,"400" ,"Meter","Collect","350","Coins" );
			AddChallanges(w,2,7.00,"Kill","8","Hooligan"  ,"Kill"         ,"5"   ,"Thug"   ,"Collect","450","Coins" );
			AddChallanges(w,3,7.50,"Kill","10","Robber"    ,"Kill"        ,"5"  ,"Beggar"  ,"Run"    ,"600","Meter" );
			AddChallanges(w,4,7.50,"Kill","20","Thug"      ,"Run"         ,"800"  ,"Meter","Collect","500","Coins" );
			AddChallanges(w,5,8.00,"Kill","12","Robber"    ,"Kill"        ,"12" ,"Hooligan","Run"   ,"1000","Meter" );
			AddChallanges(w,6,8.00,"Kill","15","Beggar"    ,"Kill"        ,"10" ,"Thug"    ,"Collect","650","Coins" );
			AddChallanges(w,7,8.50,"Kill","25","Thug"      ,"Run"         ,"1000","Meter","Collect","800","Coins" );
			AddChallanges(w,8,9.00,"Kill","15","Hooligan"  ,"Kill"        ,"12" ,"Beggar"  ,"Run"    ,"1200","Meter" );
			AddChallanges(w,9,9.00,"Kill","30","Robber"    ,"Run"         ,"1500","Meter","Collect","1000","Coins" );
			break;
		case World.Name.Laboratory:
			AddChallanges(w,1,7.00,"Kill","8","Brainiac"  ,"Run"          ,"400" ,"Meter","Collect","350","Coins" );
			AddChallanges(w,2,7.00,"Kill","6","Zombie"    ,"Kill"         ,"4"   ,"Surgeon","Collect","400","Coins" );
			AddChallanges(w,3,7.50,"Kill","8","Madman"    ,"Kill"         ,"8"   ,"Brainiac","Run"   ,"500","Meter" );
			AddChallanges(w,4,7.50,"Kill","15","Surgeon"  ,"Run"          ,"600" ,"Meter","Collect","450","Coins" );
			AddChallanges(w,5,8.00,"Kill","10","Zombie"   ,"Kill"         ,"8"   ,"Madman","Run"   ,"700","Meter" );
			AddChallanges(w,6,8.00,"Kill","10","Madman"   ,"Kill"         ,"10"  ,"Brainiac","Collect","550","Coins" );
			AddChallanges(w,7,8.50,"Kill","20","Surgeon"  ,"Run"          ,"1000","Meter","Collect","650","Coins" );
			AddChallanges(w,8,9.00,"Kill","12","Brainiac" ,"Kill"         ,"15" ,"Zombie" ,"Run"   ,"1200","Meter" );
			AddChallanges(w,9,9.00,"Kill","30","Madman"   ,"Run"          ,"1500","Meter","Collect","1000","Coins" );
			break;
		case World.Name.ForestOfUndead:
			AddChallanges(w,1,7.00,"Kill","10","Bat"      ,"Run"          ,"500" ,"Meter","Collect","350" ,"Coins" );
			AddChallanges(w,2,7.50,"Kill","8","DarkAngel" ,"Kill"         ,"8"   ,"Vampire","Collect","400",  "Coins" );
			AddChallanges(w,3,8.00,"Kill","10","Vampire"  ,"Kill"         ,"10"  ,"Bat"    ,"Run"   ,"800",  "Meter" );
			AddChallanges(w,4,8.00,"Kill","25","Worm"     ,"Run"          ,"1000","Meter" ,"Collect","500", "Coins" );
			AddChallanges(w,5,8.50,"Kill","12","DarkAngel","Kill"         ,"12" ,"Worm"   ,"Run"    ,"1000","Meter" );
			AddChallanges(w,6,9.00,"Kill","15","Bat"  ,"Kill"             ,"13" ,"Worm"   ,"Collect","650", "Coins" );
			AddChallanges(w,7,9.00,"Kill","30","Vampire","Run"            ,"1200","Meter" ,"Collect","800", "Coins" );
			AddChallanges(w,8,9.00,"Kill","15","Worm" ,"Kill"             ,"12" ,"Bat"    ,"Run"   ,"1500","Meter" );
			// The last row becomes Level 8, so each of its three challenges rewards (8 + 1) * 300
			// = 2700.
			AddChallanges(w,9,9.00,"Kill","40","DarkAngel","Run"          ,"2000","Meter","Collect","1000","Coins" );
			break;
		}


	}

	/// <summary>
	/// Forwards to AddFromCSV with no checks, so the hero only changes the result for the prison
	/// world.
	/// </summary>
	public static void Fill(World w, Hero.Name hero){
		AddFromCSV (w, hero);
	}
}
