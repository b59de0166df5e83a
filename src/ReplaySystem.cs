using UnityEngine;
using System.Text;
using System.Globalization;
using System.Collections.Generic;

/// <summary>
/// Records the input of a challenge run frame by frame and plays it back, so that the replayed run
/// does what the recorded one did. InputController hands it each frame's input while it records;
/// while it replays, Update hands the player the recorded frame of this frame. The recording travels
/// as ReplayDataString (the challenge log) and comes back through ParseReplayDataFromString.
/// The replay's action flags and its landing crash follow from what the replayed run did, and stay
/// after Reset, because the respond run that follows reads them.
/// </summary>
public class ReplaySystem : BaseDataManager
{
    private static ReplaySystem s_Instance = null;
    public static ReplaySystem instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = new ReplaySystem();
            }
            return s_Instance;
        }
    }

    /// <summary>
    /// Version of the text format: "1|equipId|frame;frame;...", each frame "h,v,buttons" with an
    /// optional "*count" for a run of equal frames. Buttons: bit 0 jump, bits 2 and up the action.
    /// </summary>
    private const string DATA_VERSION = "1";

    private bool mInRecord = false;
    private bool mInReplay = false;

    private List<ObjInputInfo> mFrames = new List<ObjInputInfo>();
    private int mReplayIndex = 0;

    //ski of the recorded run, so that the replay runs at the same speeds
    private int mEquipId = 0;

    private bool mIsReplayLandCrash = false;
    private List<int> mActionCompleteFlag = new List<int>();

    public bool InRecord
    {
        get { return mInRecord; }
    }

    public bool InReplay
    {
        get { return mInReplay; }
    }

    /// <summary>
    /// The ski of the recorded run, 0 when the recording did not name one.
    /// </summary>
    public int ReplayEquipId
    {
        get { return mEquipId; }
    }

    /// <summary>
    /// True when the replayed run ended in a crash landing; its last action is then the one that
    /// crashed.
    /// </summary>
    public bool IsReplayLandCrash
    {
        get { return mIsReplayLandCrash; }
    }

    /// <summary>
    /// One flag per action of the replayed run, in the order of
    /// ChallengeManager.GetReplayFileActionList: 1 completed, 0 not.
    /// </summary>
    public List<int> ActionCompleteFlag
    {
        get { return mActionCompleteFlag; }
    }

    public string ReplayDataString
    {
        get
        {
            StringBuilder _sb = new StringBuilder();
            _sb.Append(DATA_VERSION).Append('|').Append(mEquipId).Append('|');
            int i = 0;
            while (i < mFrames.Count)
            {
                int _count = 1;
                while (i + _count < mFrames.Count && mFrames[i + _count].SameAs(mFrames[i]))
                {
                    _count++;
                }
                if (i > 0)
                {
                    _sb.Append(';');
                }
                ObjInputInfo _frame = mFrames[i];
                int _buttons = (_frame.mJump ? 1 : 0) | ((int)_frame.mAction << 2);
                _sb.Append(_frame.mHorizontal.ToString("R", CultureInfo.InvariantCulture)).Append(',');
                _sb.Append(_frame.mVertical.ToString("R", CultureInfo.InvariantCulture)).Append(',');
                _sb.Append(_buttons);
                if (_count > 1)
                {
                    _sb.Append('*').Append(_count);
                }
                i += _count;
            }
            return _sb.ToString();
        }
    }

    public void StartRecord()
    {
        mFrames.Clear();
        mEquipId = PlayerController.Static.EquipId;
        mInReplay = false;
        mInRecord = true;
    }

    public void StopRecord()
    {
        mInRecord = false;
    }

    /// <summary>
    /// InputController hands over the input of each frame while recording.
    /// </summary>
    public void RecordFrame(ObjInputInfo _input)
    {
        if (!mInRecord)
        {
            return;
        }
        ObjInputInfo _frame = new ObjInputInfo();
        _frame.mHorizontal = _input.mHorizontal;
        _frame.mVertical = _input.mVertical;
        _frame.mJump = _input.mJump;
        _frame.mAction = _input.mAction;
        mFrames.Add(_frame);
    }

    /// <summary>
    /// Starts the replayed run from the first recorded frame.
    /// </summary>
    public void StartReplay()
    {
        mReplayIndex = 0;
        mIsReplayLandCrash = false;
        mActionCompleteFlag.Clear();
        mInRecord = false;
        mInReplay = true;
        PlayerController.Static.GameStart();
    }

    public void EndPlay()
    {
        mInReplay = false;
        UpdateActionCompleteFlag();
    }

    /// <summary>
    /// Called once a frame while recording or replaying. In a replay it hands the player the
    /// recorded frame, as InputController does with the controller; after the last recorded frame
    /// the stick rests. Recording needs nothing here, InputController hands the frames over.
    /// </summary>
    public void Update()
    {
        if (mInReplay)
        {
            ObjInputInfo _input;
            if (mReplayIndex < mFrames.Count)
            {
                _input = mFrames[mReplayIndex];
                mReplayIndex++;
            }
            else
            {
                _input = new ObjInputInfo();
            }
            PlayerController.Static.SetInput(_input);
            UpdateActionCompleteFlag();
        }
    }

    /// <summary>
    /// The player reports a crash landing; it counts only for the replayed run.
    /// </summary>
    public void NoteLandCrash()
    {
        if (mInReplay)
        {
            mIsReplayLandCrash = true;
        }
    }

    /// <summary>
    /// Reads a recording made by ReplayDataString. An empty string gives a recording without frames.
    /// </summary>
    public void ParseReplayDataFromString(string _data)
    {
        mFrames.Clear();
        mReplayIndex = 0;
        mEquipId = 0;
        if (string.IsNullOrEmpty(_data))
        {
            return;
        }

        string[] _parts = _data.Split('|');
        if (_parts.Length < 3 || _parts[0] != DATA_VERSION)
        {
            Debug.LogError("---replay data unknown---:" + _data);
            return;
        }
        mEquipId = int.Parse(_parts[1], CultureInfo.InvariantCulture);
        if (_parts[2].Length == 0)
        {
            return;
        }

        string[] _frames = _parts[2].Split(';');
        for (int i = 0; i < _frames.Length; i++)
        {
            string _text = _frames[i];
            int _count = 1;
            int _star = _text.IndexOf('*');
            if (_star >= 0)
            {
                _count = int.Parse(_text.Substring(_star + 1), CultureInfo.InvariantCulture);
                _text = _text.Substring(0, _star);
            }
            string[] _values = _text.Split(',');
            int _buttons = int.Parse(_values[2], CultureInfo.InvariantCulture);
            for (int c = 0; c < _count; c++)
            {
                ObjInputInfo _frame = new ObjInputInfo();
                _frame.mHorizontal = float.Parse(_values[0], CultureInfo.InvariantCulture);
                _frame.mVertical = float.Parse(_values[1], CultureInfo.InvariantCulture);
                _frame.mJump = (_buttons & 1) != 0;
                _frame.mAction = (InAirActionEnum)(_buttons >> 2);
                mFrames.Add(_frame);
            }
        }
    }

    /// <summary>
    /// Stops recording and replaying and drops the frames. The flags of the last replay stay.
    /// </summary>
    public override void Reset()
    {
        mInRecord = false;
        mInReplay = false;
        mFrames.Clear();
        mReplayIndex = 0;
    }

    private void UpdateActionCompleteFlag()
    {
        mActionCompleteFlag.Clear();
        List<ObjActionMsgInfo> _list = ChallengeManager.instance.GetReplayFileActionList(true);
        for (int i = 0; i < _list.Count; i++)
        {
            mActionCompleteFlag.Add(_list[i].mIsComplete ? 1 : 0);
        }
    }
}
