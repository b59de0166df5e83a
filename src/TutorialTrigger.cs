using UnityEngine;

/// <summary>
/// Placed along map 1's road with a TutorialType: when the player reaches it (crosses the line across
/// the road at its position, along its forward axis), the matching TutorialManager prompt is shown, once.
/// TutorialManager itself keeps it to map 1 with the tutorial switched on.
/// </summary>
public class TutorialTrigger : MonoBehaviour
{
    public TutorialType mType = TutorialType.None;
    //seconds a timed prompt stays
    public float mShowTime = 2f;

    private bool mDone = false;

    void Update()
    {
        PlayerController _player = PlayerController.Static;
        if (mDone || _player == null)
        {
            return;
        }
        if (Vector3.Dot(_player.transform.position - transform.position, transform.forward) < 0f)
        {
            return;
        }
        mDone = true;

        switch (mType)
        {
            case TutorialType.Turn:
                TutorialManager.instance.ShowTurnTutorial(mShowTime);
                break;
            case TutorialType.Jump:
                TutorialManager.instance.ShowJumpOnSlopTutorial(mShowTime);
                break;
            case TutorialType.JumpOnToRail:
                TutorialManager.instance.ShowJumpToRailTutorial();
                break;
            case TutorialType.LandScore:
                TutorialManager.instance.ShowScoremultiplier(mShowTime);
                break;
            case TutorialType.Ducking:
                TutorialManager.instance.ShowDuckingTutorial(mShowTime);
                break;
            case TutorialType.Speed:
                TutorialManager.instance.ShowSpeedTutorial(mShowTime);
                break;
            case TutorialType.Magne:
                TutorialManager.instance.ShowMagneTutorial(mShowTime);
                break;
        }
    }
}
