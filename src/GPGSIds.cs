/// <summary>
/// Holds one string constant, achievement_test, which is copied at compile time into any code that
/// uses it.
/// </summary>
public static class GPGSIds
{
	 
	
	public const string achievement_test = "YOUR_ACHIEVEMENT_ID";
} 
