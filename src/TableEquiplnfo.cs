using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Skis and boards (Resources/table/Player_Equip), keyed by equip id: single skis 1 to 8 and
/// double boards 11 to 18. The type is a ClientTable.Eequipment value.
/// </summary>
public class TableEquiplnfo
{
    public class EquipInfo
    {
        public int mEquipId;
        public int mEquipType;
        public int mEquipName;
        //texture under Resources/character/skiMap
        public string mTextureName;
        public int mUnlockCoin;
        public float mSpeedPlus;
        //the table has no jump column, so this stays 0
        public float mJumpSpeedPlus;
        public float mRollSpeedPlus;
        public float mDirectionRange;
        //model under Resources/character/ski (and character/UI with "_UI")
        public string mEquipObj;
        public int mUnlockLevel;
    }

    public Dictionary<int, EquipInfo> mDicData = new Dictionary<int, EquipInfo>();

    public void Load(List<string[]> _rows)
    {
        mDicData.Clear();
        for (int i = 0; i < _rows.Count; i++)
        {
            string[] _row = _rows[i];
            EquipInfo _info = new EquipInfo();
            _info.mEquipId = ClientTableDataManager.ToInt(_row[DataDefine.Player_Equip_ID]);
            _info.mEquipType = ClientTableDataManager.ToInt(_row[DataDefine.Player_Equip_Type]);
            _info.mEquipName = ClientTableDataManager.ToInt(_row[DataDefine.Player_Equip_Name]);
            _info.mTextureName = _row[DataDefine.Player_Equip_TextureName].Trim();
            _info.mUnlockCoin = ClientTableDataManager.ToInt(_row[DataDefine.Player_Equip_unlockCoin]);
            _info.mSpeedPlus = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Equip_Speed]);
            _info.mRollSpeedPlus = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Equip_RollSpeed]);
            _info.mDirectionRange = ClientTableDataManager.ToFloat(_row[DataDefine.Player_Equip_DirectionRange]);
            _info.mEquipObj = _row[DataDefine.Player_Equip_Obj].Trim();
            _info.mUnlockLevel = ClientTableDataManager.ToInt(_row[DataDefine.Player_Equip_unlockLevel]);
            mDicData[_info.mEquipId] = _info;
        }
    }
}
