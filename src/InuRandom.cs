using UnityEngine;

/// <summary>
/// Random numbers for the game.
/// </summary>
public class InuRandom
{
    private static InuRandom s_Instance = null;
    public static InuRandom instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new InuRandom();
            }
            return s_Instance;
        }
    }

    private System.Random mRandom = new System.Random();

    /// <summary>
    /// A whole number from _min to _max, both included.
    /// </summary>
    public int Int(int _min, int _max)
    {
        return mRandom.Next(_min, _max + 1);
    }
}
