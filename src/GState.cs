/*
 * Holds the player's progress in static fields, so every GState instance reads and writes the same
 * values through thin property wrappers. Awake treats a stored Level of 0 as a first run and seeds
 * level 1, exp 0, a goal of 150 exp and 10000 coins. Otherwise it restores the best score, level
 * and exp from PlayerPrefs.
 */
using UnityEngine;

public class GState : MonoBehaviour {

	/// <summary>
	/// These fields are static, so they are shared by all instances and do not reset when a new
	/// GState awakes.
	/// </summary>
	private static int point;
	private static int combo;
	private static int bonus;
	private static int exp;
	private static int totalExp;
	private static int totalScore;

	private static int bestScore;
	private static int levelBonus;

	private static bool firstUser;
	public bool FirstUser
	{
		get
		{
			return firstUser;
		}
		set
		{
			firstUser = value;
		}
	}
	private static int level = 0;

	public int Level
	{
		get
		{
			return level;
		}
		set
		{
			level = value;
		}
	}

	public int Point 
	{
		get 
		{
			return point;
		}
		set 
		{
			point = value;
		}
	}
	

	public int Bonus 
	{
		get 
		{
			return bonus;
		}
		set 
		{
			bonus = value;
		}
	}
	
	public int Combo 
	{
		get 
		{
			return combo;
		}
		set 
		{
			combo = value;
		}
	}

	public int Exp 
	{
		get 
		{
			return exp;
		}
		set 
		{
			exp = value;
		}
	}


	public int TotalScore 
	{
		get 
		{
			return totalScore;
		}
		set 
		{
			totalScore = value;
		}
	}

	public int BestScore 
	{
		get 
		{
			return bestScore;
		}
		set 
		{
			bestScore = value;
			// This is the only setter that also writes to PlayerPrefs; the other values live only
			// in the static fields.
			PlayerPrefs.SetInt("BestScore", value);
		}
	}

	public int LevelBonus
	{
		get
		{
			return levelBonus;
		}
		set
		{
			levelBonus = value;
		}
	}
	
	
	public int TotalExp 
	{
		get 
		{
			return totalExp;
		}
		set 
		{
			totalExp = value;
		}
	}


	private void Awake()
	{
		int firstLevel = PlayerPrefs.GetInt ("Level");

		// PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install takes this branch.
		if(firstLevel == 0)
		{
			firstUser = true;
			level = 1;
			exp = 0;
			totalExp = 150;
			PlayerPrefs.SetInt ("Level", 1);
			PlayerPrefs.SetInt ("Exp", 0);
			PlayerPrefs.SetInt ("Totalexp", 150);
			PlayerPrefs.SetInt("Coin",10000);
		}
		else
		{
			bestScore = PlayerPrefs.GetInt ("BestScore");
			level = PlayerPrefs.GetInt ("Level");
			exp = PlayerPrefs.GetInt ("Exp");
			// The goal is recomputed as level times 150, so level 3 gives 450; it is not read from
			// the stored "Totalexp" key.
			totalExp = level * 150;
		}
	}

	
	private void Update () {

	}
}
