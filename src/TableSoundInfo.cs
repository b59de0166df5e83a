/*
 * Loads sound rows into ObjSoundInfo keyed by id, clearing the dictionary first; a repeated id
 * keeps its last row.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sounds (Resources/table/Sound): SoundID value and the clip's file name under
/// Resources/sound.
/// </summary>
public class TableSoundInfo
{
    public class ObjSoundInfo
    {
        public int mId;
        public string mFileName;
    }

    public Dictionary<int, ObjSoundInfo> mDicData = new Dictionary<int, ObjSoundInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            ObjSoundInfo _info = new ObjSoundInfo();
            _info.mId = ClientTableDataManager.ToInt(_row[DataDefine.Sound_Sound_id]);
            // Trimmed because SoundController tests this name with EndsWith("_loop") and uses it
            // as the loop key that Stop looks up.
            _info.mFileName = _row[DataDefine.Sound_Sound_filename].Trim();
            mDicData[_info.mId] = _info;
        }
    }
}
