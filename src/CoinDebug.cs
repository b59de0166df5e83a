using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Debug helper for placing coins: while an object with it is in the scene, the player hands it
/// the points of its flight through the air, and at the end zone they are written to coin.txt in
/// the same shape RoadFlag writes its flags.
/// </summary>
public class CoinDebug : MonoBehaviour
{
    /// <summary>
    /// Set only in Start, so it reads null until a CoinDebug has started.
    /// </summary>
    public static CoinDebug Static;
    private List<string> coinPosList;

    void Start()
    {
        Static = this;
    }

    public void AddPosDebug(Vector3 _pos)
    {
        if (null == coinPosList)
        {
            coinPosList = new List<string>();
        }

        // Stored as x_y_z, e.g. "1.5_12_200".
        coinPosList.Add(_pos.x + "_" + _pos.y + "_" + _pos.z);
    }

    public void _WriteToJson()
    {
        var data = new List<object>();
        var op = new List<string>();
        {
            // Output shape is [["_coin"], coin entries]; the entry list is null if nothing was added.
            data.Add(op);
            op.Add("_coin");
        }
        data.Add(coinPosList);

        var js = OurMiniJSON.Json.Serialize(data);

        File.WriteAllText("coin.txt", js);
    }
}
