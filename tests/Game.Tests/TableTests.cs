/*
 * Checks ClientTableDataManager's lookups on a freshly loaded host. Energy levels and rate names
 * are found by threshold: the highest row whose point or score is reached. Roll names take a
 * repeat prefix from the counter for their direction. The last test walks every enum id and number
 * range the code asks for, requiring a row and a non-empty text for each name id.
 */
using System;
using Xunit;

public class TableTests
{
    /// <summary>
    /// Fresh comes first so each test gets its tables loaded anew.
    /// </summary>
    static ClientTableDataManager Tables()
    {
        TestHost.Fresh();
        return ClientTableDataManager.Instance;
    }

    [Fact]
    public void EnergyLevelIsTheHighestWhosePointIsReached()
    {
        var t = Tables();
        // Any point below level 2's threshold, including a negative one, gives level 1.
        Assert.Equal(1, t.GetEnergyInfoByPoint(-5f).mLv);
        Assert.Equal(1, t.GetEnergyInfoByPoint(99.9f).mLv);
        // Reaching 100 exactly is enough for level 2.
        Assert.Equal(2, t.GetEnergyInfoByPoint(100f).mLv);
        // The next point after level 2 is level 3's threshold, 250.
        Assert.Equal(250f, t.GetNextLvEnergyPoint(2));
        // the top level has no next point: GameDataManager fills the bar on mIsMaxLev instead
        Assert.Equal(5, t.GetEnergyInfoByPoint(100000f).mLv);
        Assert.True(t.GetEnergyInfoByPoint(100000f).mIsMaxLev);
        // 450 is still short of the top level.
        Assert.False(t.GetEnergyInfoByPoint(450f).mIsMaxLev);
    }

    [Fact]
    public void RollNameTakesTheRepeatPrefixOfItsCounter()
    {
        var t = Tables();
        var text = TextManager.GetInstance();
        string left = text.GetText(601), front = text.GetText(602);
        // For Left the first counter is used and the second is ignored. A count of 1 gives the
        // bare name, and 2 adds the prefix in text 620.
        Assert.Equal(left, t.GetRollActionNameByDir((int)RollDirection.Left, 1, 3));
        Assert.Equal(text.GetText(620) + " " + left, t.GetRollActionNameByDir((int)RollDirection.Left, 2, 0));
        // flips count for the other directions; a counter past the last row keeps the last prefix
        Assert.Equal(text.GetText(621) + " " + front, t.GetRollActionNameByDir((int)RollDirection.Top, 5, 3));
        // For Top the second counter is used. A count of 3 gives text 621, and 9 lies past the
        // last row, so it keeps the last prefix, 623.
        Assert.Equal(text.GetText(623) + " " + front, t.GetRollActionNameByDir((int)RollDirection.Top, 0, 9));
    }

    [Fact]
    public void RateNameIsThatOfTheHighestScoreReached()
    {
        var t = Tables();
        // 99 is below the lowest rate, so the name is empty.
        Assert.Equal(string.Empty, t.GetRateNameByScore(99));
        Assert.Equal("Good", t.GetRateNameByScore(100));
        // 349 is still within Great; the next rate starts above it.
        Assert.Equal("Great", t.GetRateNameByScore(349));
        Assert.Equal("Insane", t.GetRateNameByScore(100000));
    }

    [Fact]
    public void EveryIdTheCodeAsksForHasARowAndEveryNameIdATest()
    {
        var t = Tables();
        var text = TextManager.GetInstance();
        // The null-conditional turns a missing row into a null file name, so the assert fails with
        // the sound id in its message.
        foreach (SoundID id in Enum.GetValues(typeof(SoundID)))
            Assert.False(string.IsNullOrEmpty(t.GetSoundInfo((int)id)?.mFileName), "sound " + id);
        // UI_GameMain stops the points loop by its file name
        Assert.Equal("points_loop", t.GetSoundInfo((int)SoundID.POINTS_LOOP).mFileName);
        foreach (AchievementEnum id in Enum.GetValues(typeof(AchievementEnum)))
        {
            // eNone has no row and is skipped.
            if (id == AchievementEnum.eNone) continue;
            var ach = t.GetAchievement((int)id);
            Assert.NotNull(ach);
            Assert.NotEqual(string.Empty, text.GetText(ach.mAchTitle));
            Assert.NotEqual(string.Empty, text.GetText(ach.mAchDesc));
        }
        // Players 1 to 4 each need a config row, and each of their skins needs name text.
        for (int player = 1; player <= 4; player++)
        {
            Assert.NotNull(t.GetPlayerConfigInfoById(player));
            foreach (var skin in t.GetSkinInfoDic(player).Values)
                Assert.NotEqual(string.Empty, text.GetText(skin.mSkinName));
        }
        // Actions 0 to 4 each need a row, and so does every roll type 1 to 3 for each action.
        for (int action = 0; action <= 4; action++)
        {
            Assert.NotNull(t.GetInAirActionInfoById(action));
            for (int type = 1; type <= 3; type++)
                Assert.NotNull(t.GetInAirRollInfo(type, action));
        }
        // Maps 1 to 4 each need score, speed and high-score mode rows.
        for (int map = 1; map <= 4; map++)
        {
            Assert.NotNull(t.GetScoreLevInfoById(map));
            Assert.NotNull(t.GetSpeedLevInfoById(map));
            Assert.NotNull(t.GetHighScoreMode(map));
        }
    }
}
