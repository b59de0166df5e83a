using UnityEngine;

/// <summary>
/// Marks the root of the in-game HUD, which GameController finds and hides at the end of a run.
/// </summary>
public class UI_ROOT : MonoBehaviour
{
}
