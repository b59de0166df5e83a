using UnityEngine;
using System.Globalization;

/// <summary>
/// Fills the {0}, {1}, ... places of a text from the text table. Numbers are written the same
/// way whatever the machine's culture.
/// </summary>
public class StringFormatter
{
    public static string Format(string _format, params object[] _args)
    {
        return string.Format(CultureInfo.InvariantCulture, _format, _args);
    }
}
