/*
 * Keeps the child transforms of its object as road flag points and returns the one nearest a given
 * position.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadFlagManager : MonoBehaviour {

	static public RoadFlagManager Static;
	private List<Transform> mFlagPointList;

	// Use this for initialization
	void Start () {
		Static = this;
		InitAllPointer();
	}

	public Transform GetNearesRoadFlagPoint(Vector3 _currentPoint)
	{

		Transform _result = mFlagPointList[0];
		float _distance = 0;
		float _minDis = float.MaxValue;
		for(int _idx=0 ; _idx <mFlagPointList.Count ; _idx++ )
		{
			// Squared distance ranks points the same as distance without a square root. Because
			// transforms rather than positions are stored, each flag is measured where it is at
			// call time.
			_distance = Vector3.SqrMagnitude(_currentPoint - mFlagPointList[_idx].position);
			if(_minDis > _distance)
			{
				_minDis = _distance;
				_result = mFlagPointList[_idx];
			}
		}

		return _result;
	}

	void InitAllPointer()
	{
		mFlagPointList = new List<Transform>();
		foreach(Transform _cr in this.transform)
		{
			mFlagPointList.Add(_cr);
		}
	}
}
