using UnityEngine;

public class SkiHitTest : MonoBehaviour
{

    public GameObject mObjHitMiddle;
    public static SkiHitTest Static;
    // Use this for initialization
    void Start ()
    {
        // Probe raised 1 unit above the skier; only its direction is used, the ray starts at this
        // object.
        mObjHitMiddle.transform.localPosition = new Vector3(0, 1f, 0);
        Static = this;
    }
	// 跳躍陷阱需要做落地時狀態需改為裸奔Check
	// big hit case : rolling jump-> land on the snow mount(jump scene)
	public bool LandCheckSkiHit()
	{
		return ObjHitTestForLand(mObjHitMiddle);        
	}

	// big hit case : rolling jump-> land on the snow mount(jump scene)
	private bool ObjHitTestForLand(GameObject _mObjHit)
	{
		bool mResult = false;
		Vector3 rayDirection = _mObjHit.transform.TransformDirection(Vector3.forward);
		Debug.DrawRay(transform.position, rayDirection, Color.green);
		RaycastHit hitInfo;
		// Reaches 5 units, longer than the 2-unit landing ray in MoveHit, so landing on a snow
		// mound registers earlier.
		if (Physics.Raycast(transform.position, rayDirection, out hitInfo,5.0f))
		{
			// Shadow-tagged colliders count as ground as well as road.
			if (hitInfo.collider.tag == GameObjTag.TAG_ROAD || hitInfo.collider.tag == GameObjTag.TAG_SHADOW)
			{
				mResult = true;
			}
		}
		return mResult;
	}
}
