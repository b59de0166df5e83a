/*
 * Chooses a replay debug file name from whether ReplaySystem is recording or replaying, and can
 * write any object list to a file one line per item.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public static class ReplayDebug {
	
	public const bool ENABLED = false;
	
	public static void Output()
	{
		string _filename = "replay_";
		
        if(ReplaySystem.instance.InRecord)
        {
            _filename += "recorded.txt";
        }
        else if(ReplaySystem.instance.InReplay)
        {
            _filename += "replayed.txt";
        }
	}
	
	private static void Output(string _filename, List<object> _list)
	{
		List<string> _debug_strings = new List<string>();
		// Each item's ToString becomes one line, so a null item throws before anything is written.
		foreach(var item in _list)
		{
			_debug_strings.Add(item.ToString());
		}
		File.WriteAllLines(_filename, _debug_strings.ToArray());
	}
}
