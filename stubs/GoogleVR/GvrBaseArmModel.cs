// Stand-in for the Google VR SDK's GvrBaseArmModel: base of the controller arm models (only named by src).
using UnityEngine;

public abstract class GvrBaseArmModel : MonoBehaviour
{
}
