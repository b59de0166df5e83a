using UnityEngine;

/// <summary>
/// Board preview model of the equipment screen. mRenderer draws a single board and mSkinRenderer a
/// double board; the screen puts the board texture on the one for the current type.
/// </summary>
public class SkiAnima : MonoBehaviour
{
    public MeshRenderer mRenderer;
    public SkinnedMeshRenderer mSkinRenderer;
}
