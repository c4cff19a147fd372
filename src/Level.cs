/*
 * Holds a level's challenges and tracks whether they, and so the level, are finished.
 */
using System.Collections.Generic;

public class Level
{
	public int number { get; set; }
	public float difficulty { get; set; }
	public bool completed { get; set; }

	public List<Challenge> challenges = new List<Challenge>();

	public Level(int number)
	{
		this.number = number;
	}

	public void ClearChallengeCompletion()
	{
		foreach(Challenge c in challenges)
		{
			c.completed = 0;
		}
	}
	
	public bool CheckLevelCompletion(bool rerun, Player player)
	{
		if(challenges.Count == 0) return true;
		bool bCompleted = true;
        int index = 0;
		foreach(Challenge ch in challenges)
		{
			bool b = ch.completed >= ch.total;
            if (!ch.previously_completed && b)
            {
                player.SaveChallengeCompletion(ch, index);
            }
			// Without rerun, challenges finished on an earlier run still count; a challenge is
			// saved only the first time its count reaches its total.
			if(!rerun) b |= ch.previously_completed;
			bCompleted &=  b;
            index++;
		}
		if(!completed && bCompleted)
		{
			completed = true;
		}
		return bCompleted;
	}
}
