using UnityEngine;

/// <summary>
/// The controller input of one frame, as the player takes it and as a replay records it.
/// </summary>
public class ObjInputInfo
{
    //stick: -1 left .. 1 right
    public float mHorizontal = 0f;
    //stick: -1 down .. 1 up; down on the ground ducks
    public float mVertical = 0f;
    //jump pressed in this frame
    public bool mJump = false;
    //air action pressed in this frame, None when none
    public InAirActionEnum mAction = InAirActionEnum.None;

    public bool SameAs(ObjInputInfo _other)
    {
        return mHorizontal == _other.mHorizontal
            && mVertical == _other.mVertical
            && mJump == _other.mJump
            && mAction == _other.mAction;
    }
}

/// <summary>
/// Added by GameController or ChallengeLevController when the countdown starts. Each frame it reads
/// the controller through the engine's Input (axes "Horizontal" and "Vertical", buttons "Jump" and
/// "Action1" to "Action4"), hands the frame to ReplaySystem while it records, and drives the
/// player with it: steer, duck (stick down on the ground), jump, roll direction and air actions.
/// During a replay the recorded frames drive the player instead (ReplaySystem.Update), so the
/// controller is not read.
/// </summary>
public class InputController : MonoBehaviour
{
    public const string AXIS_HORIZONTAL = "Horizontal";
    public const string AXIS_VERTICAL = "Vertical";
    public const string BUTTON_JUMP = "Jump";
    public static readonly string[] BUTTON_ACTIONS = { "Action1", "Action2", "Action3", "Action4" };

    void Update()
    {
        if (ReplaySystem.instance.InReplay)
        {
            return;
        }

        ObjInputInfo _input = ReadInput();
        if (ReplaySystem.instance.InRecord)
        {
            ReplaySystem.instance.RecordFrame(_input);
        }
        PlayerController.Static.SetInput(_input);
    }

    private ObjInputInfo ReadInput()
    {
        ObjInputInfo _input = new ObjInputInfo();
        _input.mHorizontal = Mathf.Clamp(Input.GetAxis(AXIS_HORIZONTAL), -1f, 1f);
        _input.mVertical = Mathf.Clamp(Input.GetAxis(AXIS_VERTICAL), -1f, 1f);
        _input.mJump = Input.GetButtonDown(BUTTON_JUMP);
        // The first action button pressed in the frame wins; Action1 is 1 and so on.
        for (int i = 0; i < BUTTON_ACTIONS.Length; i++)
        {
            if (Input.GetButtonDown(BUTTON_ACTIONS[i]))
            {
                _input.mAction = (InAirActionEnum)(i + 1);
                break;
            }
        }
        return _input;
    }
}
