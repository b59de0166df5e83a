using UnityEngine;

/// <summary>
/// Keeps the level the game is in or about to load, and gives the scene name of each level.
/// LoadLevel only records the level; the caller then loads the scene by GetLevelName.
/// </summary>
public class LevelManager
{
	/// <summary>
	/// Created lazily on first access; a plain object, so it lives across scene loads.
	/// </summary>
	private static LevelManager s_instance;
	public static LevelManager Instance
	{
		get
		{
			if( s_instance == null )
			{
				s_instance = new LevelManager();
			}
			return s_instance;
		}
	}

	/// <summary>
	/// None until the first LoadLevel.
	/// </summary>
	private Level mCurLevel = Level.None;

	public void LoadLevel(Level _level)
	{
		Debug.Log("--LoadLevel--:" + _level);
		mCurLevel = _level;
	}

	public Level GetCurLevel()
	{
		return mCurLevel;
	}

	/// <summary>
	/// The scene names the host registers: "Room" holds the menu and the maps, "Challenge" the
	/// challenge run. None has no scene and gives an empty name.
	/// </summary>
	public string GetLevelName(Level _level)
	{
		switch (_level)
		{
			case Level.AppInit:
				return "AppInit";
			case Level.Room:
				return "Room";
			case Level.Challenge:
				return "Challenge";
			default:
				return string.Empty;
		}
	}
}
