using UnityEngine;

/// <summary>
/// Animation of a character preview model in the menu, on the body and the board objects.
/// </summary>
public class PlayerAnima_UI : MonoBehaviour
{
    private Animator mAnimator;

    void Awake()
    {
        mAnimator = GetComponent<Animator>();
    }

    /// <summary>
    /// Restarts the second idle pose from its first frame.
    /// </summary>
    public void PlayIdle2()
    {
        mAnimator.Play("Idle2", 0, 0f);
    }
}
