using UnityEngine;

/// <summary>
/// Small helpers.
/// </summary>
public class Utils
{
    /// <summary>
    /// Seconds as minutes and seconds, fractions dropped: 75 gives "01:15", 3600 gives "60:00".
    /// </summary>
    public static string TimeSecondToString(float _second)
    {
        int _total = Mathf.FloorToInt(_second);
        if (_total < 0)
        {
            _total = 0;
        }
        int _min = _total / 60;
        int _sec = _total % 60;
        return _min.ToString("00") + ":" + _sec.ToString("00");
    }
}
