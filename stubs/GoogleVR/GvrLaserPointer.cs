// Stand-in for the Google VR SDK's GvrLaserPointer: reach of the controller pointer and distance of its reticle.
using UnityEngine;

public class GvrLaserPointer : MonoBehaviour
{
    // Distance from the pointer within which hits are detected; 0 reaches nothing.
    public float maxPointerDistance = 20f;

    // Distance from the pointer at which the reticle is drawn when nothing is hit.
    public float defaultReticleDistance = 20f;
}
