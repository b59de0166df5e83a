/*
 * Checks CacheData and AchievementManager rules on a freshly reset host. It covers the best values
 * kept per mode, an achievement that completes once and pays its bonus, and a purchase flag that
 * does not survive a restart.
 */
using UnityEngine;
using Xunit;

public class PlayerDataTests
{
    [Fact]
    public void ModeScoreKeepsTheHigherScoreAndTheLowerTime()
    {
        TestHost.Fresh();
        var data = CacheData.Instance;
        // Mode 1 keeps the higher score, 500 over 300. Mode 2 keeps the lowest time, 80 of 90, 80
        // and 85. The third argument is the key read back from the best dictionaries.
        data.UpdateModeScore(1, 500, 0);
        data.UpdateModeScore(1, 300, 0);
        data.UpdateModeScore(2, 90, 0);
        data.UpdateModeScore(2, 80, 0);
        data.UpdateModeScore(2, 85, 0);
        data.UpdateModeScore(1, 700, 1);
        Assert.Equal(500, data.PlayerInfo.mBestScoreDic[0]);
        Assert.Equal(80, data.PlayerInfo.mBestTimeDic[0]);
        Assert.Equal(700, data.PlayerInfo.mBestScoreDic[1]);
        // a finished map opens the next one
        Assert.Equal(3, data.GetUnLockLev());
    }

    [Fact]
    public void AchievementCompletesOnceAndShowsInTheCompletedFirstList()
    {
        TestHost.Fresh();
        var ach = AchievementManager.instance;
        // Loads map 1's achievements; the test below expects ids 1 to 5 for that map.
        ach.InitAchievement(1);
        var row = ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eSupperJumper);
        Assert.Equal(1, row.mMapId);
        var map = ach.GetCurrentMapAchievementData();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, map.Keys);

        // GameDataManager checks the table's value itself and reports 1 once the jump reaches it
        ach.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        // A second report of the same value must not complete it again or pay the bonus twice.
        ach.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        // A status above 1 means complete.
        Assert.True(map[(int)AchievementEnum.eSupperJumper].mAchStatus > 1);
        var first = ach.GetAchievementListCompleteFirst(1);
        Assert.Single(first);
        Assert.Equal((int)AchievementEnum.eSupperJumper, first[0].mAchId);
        // The coins equal exactly one bonus, so the bonus was paid once.
        Assert.Equal(row.mBonus, CacheData.Instance.PlayerInfo.mCoinValue);
        // The completed-first list is per map, so map 2's is empty.
        Assert.Empty(ach.GetAchievementListCompleteFirst(2));

        // a later run starts with it complete and nothing completed first
        ach.InitAchievement(1);
        // Completion persists across InitAchievement, so a new run starts with it complete.
        Assert.True(ach.GetCurrentMapAchievementData()[(int)AchievementEnum.eSupperJumper].mAchStatus > 1);
        Assert.Empty(ach.GetAchievementListCompleteFirst(1));
        ach.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        // Reporting an already complete achievement adds nothing to the completed-first list.
        Assert.Empty(ach.GetAchievementListCompleteFirst(1));
    }

    [Fact]
    public void ThePurchaseFlagIsNotKept()
    {
        TestHost.Fresh();
        CacheData.Instance.PlayerInfo.mPay = true;
        // The coin change comes after the flag is set, so the restart below checks mPay after a
        // change made while it was true.
        CacheData.Instance.AddCoin(1);

        // every start is unpaid
        TestHost.Restart();
        Assert.False(CacheData.Instance.PlayerInfo.mPay);
    }
}
