/// <summary>
/// One goal of a level: kill a number of one enemy, run a distance or collect coins. completed is
/// the progress in the current run; previously_completed is kept in PlayerPrefs.
/// </summary>
public class Challenge {
	public enum Type { Kill, Distance, Coins };

	public string text { get; set; }
	public int reward { get; set; }
	public Type type { get; set; }
	public Enemy.Name enemy { get; set; }
	public int total { get; set; }
	public int completed { get; set; }
	public bool previously_completed { get; set; }

	public Challenge(string text, int reward, Enemy.Name enemy, int total) : this(text, reward, Type.Kill, total) {
		this.enemy = enemy;
	}

	public Challenge(string text, int reward, Type type, int total) {
		this.text = text;
		this.reward = reward;
		this.type = type;
		this.total = total;
	}
}
