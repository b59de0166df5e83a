/*
 * Collects positions and rotations as underscore-joined strings and writes them as JSON to
 * pos.txt, after a list holding "_flag". Start publishes the instance through Static.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;

public class RoadFlag : MonoBehaviour {

    public static RoadFlag Static;
    private List<string> flagPosList;

    void Start()
    {
        Static = this;
    }


    public void AddPosDebug(Vector3 _pos,float _rotation)
    {
        if (null == flagPosList)
        {
            flagPosList = new List<string>();
        }

        // Example: position (1, 2, 3) with rotation 90 becomes "1_2_3_90".
        flagPosList.Add(_pos.x + "_" + _pos.y + "_" + _pos.z + "_" + _rotation);
    }

    public void _WriteToJson()
    {
        var data = new List<object>();
        var op = new List<string>();
        {
            data.Add(op);
            op.Add("_flag");
        }
        data.Add(flagPosList);

        var js = OurMiniJSON.Json.Serialize(data);

        File.WriteAllText("pos.txt",js);
    }
}
