/*
 * At Start, records each direct child of this object as a respawn point. Positions and Y rotations
 * go into two lists that share indexes. Static stays null until Start has run.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RebornPointerManager : MonoBehaviour
{
	static public RebornPointerManager	Static;
	private List<Vector3> mRebornPosList;
	private List<float> mRebornRotationYList;

	// Use this for initialization
	void Start () {
		Static = this;
		InitAllPointer();
	}

	/// <summary>
	/// Linear scan by straight-line distance; the strict comparison keeps the first of equal
	/// points. For example, with a crash at the origin and points at (3,4,0) and (0,0,10), the
	/// distances are 5 and 10, so index 0 wins and its rotation is used. At least one child is
	/// needed.
	/// </summary>
	public ObjRebornInfo GetnearesReborntPoint(Vector3 _crashPoint)
	{
		ObjRebornInfo _rebornInfo = new ObjRebornInfo();
		Vector3 _resultPos = mRebornPosList[0];
		float _distance = 0;
		float _minDis = 9999999.0f;
		int _minIdx = 0;
		for(int _idx = 0 ; _idx < mRebornPosList.Count ; _idx++)
		{
			_distance = Vector3.Distance(_crashPoint,mRebornPosList[_idx]);
			if(_minDis > _distance)
			{
				_minDis = _distance;
				_resultPos = mRebornPosList[_idx];
				_minIdx = _idx;
			}
		}

		_rebornInfo.mRebornPos = _resultPos;
		_rebornInfo.mRerornRotationY = mRebornRotationYList[_minIdx];
		return _rebornInfo;
	}

	void InitAllPointer()
	{
		mRebornPosList = new List<Vector3>();
		mRebornRotationYList = new List<float>();
		foreach(Transform _cr in this.transform)
		{
			mRebornPosList.Add(_cr.position);
			mRebornRotationYList.Add(_cr.rotation.eulerAngles.y);
		}
	}

}
