/*
 * Checks two singletons outside the menu: ChallengeManager's trick entries with their completion
 * flags, and ReplaySystem's text log of recorded input. Each test begins with TestHost.Fresh. The
 * replay test checks that simulated input and hand-built frames give the same log, and that the
 * log parses back to itself.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ChallengeTests
{
    [Fact]
    public void CompletionOfAnActionUpdatesItsEntry()
    {
        TestHost.Fresh();
        var manager = ChallengeManager.instance;
        manager.AddChallengeInfo(new ObjActionMsgInfo { mRollDir = RollDirection.Left, mRollIndex = 0 });
        manager.AddChallengeInfo(new ObjActionMsgInfo { mSpecAction = InAirActionEnum.Action2, mSpecActionIndex = 1 });
        // This entry has the same roll direction and index as the first, now complete, so it
        // updates that entry instead of adding one: the flags read [1, 0], and two entries remain,
        // not three.
        manager.AddChallengeInfo(new ObjActionMsgInfo { mRollDir = RollDirection.Left, mRollIndex = 0, mIsComplete = true });
        Assert.Equal(new[] { 1, 0 }, manager.GetActionCompleteFlag());
        // Clearing the list from the false call leaves the two entries that the true call returns.
        manager.GetMyActionList(false).Clear();
        Assert.Equal(2, manager.GetMyActionList(true).Count);
        manager.CleanData();
        Assert.Empty(manager.GetActionCompleteFlag());
    }

    [Fact]
    public void RecordedInputParsesBackToTheSameRun()
    {
        TestHost.Fresh();
        var player = new GameObject("Player", typeof(CharacterController), typeof(PlayerController));
        player.AddComponent<InputController>();
        // The new player components get one frame before recording starts.
        PlayerLoop.RunFrame();

        ReplaySystem.instance.StartRecord();
        Input.SetAxis(InputController.AXIS_HORIZONTAL, 0.5f);
        TestHost.Run("frames 3");
        Input.PressButton(InputController.BUTTON_JUMP);
        PlayerLoop.RunFrame();
        Input.SetAxis(InputController.AXIS_HORIZONTAL, -1f);
        Input.SetAxis(InputController.AXIS_VERTICAL, 0.25f);
        Input.PressButton(InputController.BUTTON_ACTIONS[1]);
        TestHost.Run("frames 2");
        ReplaySystem.instance.StopRecord();
        string log = ReplaySystem.instance.ReplayDataString;

        // the same frames given to a recording directly
        var frames = new List<ObjInputInfo>();
        // frames 3 gives three frames at 0.5, and the single RunFrame gives the jump frame. frames
        // 2 gives the Action2 frame and then one more with the same axes, since a press lasts one
        // frame while axes stay held. BUTTON_ACTIONS[1] records as Action2.
        for (int i = 0; i < 3; i++) frames.Add(new ObjInputInfo { mHorizontal = 0.5f });
        frames.Add(new ObjInputInfo { mHorizontal = 0.5f, mJump = true });
        frames.Add(new ObjInputInfo { mHorizontal = -1f, mVertical = 0.25f, mAction = InAirActionEnum.Action2 });
        frames.Add(new ObjInputInfo { mHorizontal = -1f, mVertical = 0.25f });
        ReplaySystem.instance.StartRecord();
        frames.ForEach(ReplaySystem.instance.RecordFrame);
        ReplaySystem.instance.StopRecord();
        Assert.Equal(log, ReplaySystem.instance.ReplayDataString);

        ReplaySystem.instance.Reset();
        ReplaySystem.instance.ParseReplayDataFromString(log);
        Assert.Equal(log, ReplaySystem.instance.ReplayDataString);
        Assert.Equal(PlayerController.Static.EquipId, ReplaySystem.instance.ReplayEquipId);
        // An empty log resets the replay's equip id to 0.
        ReplaySystem.instance.ParseReplayDataFromString(string.Empty);
        Assert.Equal(0, ReplaySystem.instance.ReplayEquipId);
    }
}
