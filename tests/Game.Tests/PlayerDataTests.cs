using UnityEngine;
using Xunit;

public class PlayerDataTests
{
    [Fact]
    public void NewPlayerStartsWithTheFreeChoices()
    {
        TestHost.Fresh();
        var data = CacheData.Instance;
        Assert.Equal(1, data.GetCurrentCharacterId());
        Assert.Equal(1, data.GetCurrentCharacterSkinId());
        Assert.Equal(1, data.GetCurrentSingleSkiId());
        Assert.Equal(11, data.GetCurrentDoubleSkiId());
        Assert.Equal(new[] { 1 }, data.PlayerInfo.mUnlockCharList);
        Assert.Equal(new[] { 1 }, data.PlayerInfo.mUnlockEquipList[ClientTable.Eequipment.Skates]);
        Assert.Equal(new[] { 11 }, data.PlayerInfo.mUnlockEquipList[ClientTable.Eequipment.SkateboardEquipment]);
        Assert.False(data.PlayerInfo.mPay);
        Assert.True(GameSetting.instance.enableTutorial);
    }

    // the buy dialogs spend the price and unlock only when the balance covers it
    [Fact]
    public void BuyingSpendsCoinsOnlyWhenTheyCoverThePrice()
    {
        TestHost.Fresh();
        var data = CacheData.Instance;
        var ski = ClientTableDataManager.Instance.GetEquipInfo(2);
        data.AddCoin(ski.mUnlockCoin - 1);
        data.UseCoin(ski.mUnlockCoin);
        Assert.Equal(ski.mUnlockCoin - 1, data.PlayerInfo.mCoinValue);

        data.AddCoin(51);
        data.UseCoin(ski.mUnlockCoin);
        data.UnlockEquip(ski.mEquipType, ski.mEquipId);
        data.UnlockEquip(ski.mEquipType, ski.mEquipId);
        Assert.Equal(50, data.PlayerInfo.mCoinValue);
        Assert.Equal(new[] { 1, 2 }, data.PlayerInfo.mUnlockEquipList[ClientTable.Eequipment.Skates]);
    }

    [Fact]
    public void ModeScoreKeepsTheHigherScoreAndTheLowerTime()
    {
        TestHost.Fresh();
        var data = CacheData.Instance;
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
        ach.InitAchievement(1);
        var row = ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eSupperJumper);
        Assert.Equal(1, row.mMapId);
        var map = ach.GetCurrentMapAchievementData();
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, map.Keys);

        // GameDataManager checks the table's value itself and reports 1 once the jump reaches it
        ach.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        ach.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        Assert.True(map[(int)AchievementEnum.eSupperJumper].mAchStatus > 1);
        var first = ach.GetAchievementListCompleteFirst(1);
        Assert.Single(first);
        Assert.Equal((int)AchievementEnum.eSupperJumper, first[0].mAchId);
        Assert.Equal(row.mBonus, CacheData.Instance.PlayerInfo.mCoinValue);
        Assert.Empty(ach.GetAchievementListCompleteFirst(2));

        // a later run starts with it complete and nothing completed first
        ach.InitAchievement(1);
        Assert.True(ach.GetCurrentMapAchievementData()[(int)AchievementEnum.eSupperJumper].mAchStatus > 1);
        Assert.Empty(ach.GetAchievementListCompleteFirst(1));
        ach.UpdateAchievement(AchievementEnum.eSupperJumper, 1);
        Assert.Empty(ach.GetAchievementListCompleteFirst(1));
    }

    [Fact]
    public void DataAndSettingsSurviveANewReadOfPlayerPrefs()
    {
        TestHost.Fresh();
        var data = CacheData.Instance;
        data.AddCoin(120);
        data.UnLockChar(2);
        data.UnLockCharSkin(2, 3);
        data.UpdateCharacterId(2);
        data.UpdatePlayerName("ann");
        data.TutorialComplete();
        data.CompleteAchievement((int)AchievementEnum.eSupperJumper);
        data.PlayerInfo.mPay = true;
        GameSetting.instance.enableMusic = false;
        GameSetting.instance.CameraSwitchSpeed = (int)CameraSwitchSpeed.Fast;
        GameSetting.instance.SaveSettingInfo();

        TestHost.Restart();
        var info = CacheData.Instance.PlayerInfo;
        Assert.Equal(120 + ClientTableDataManager.Instance.GetAchievement((int)AchievementEnum.eSupperJumper).mBonus, info.mCoinValue);
        Assert.Contains(2, info.mUnlockCharList);
        Assert.Contains(3, info.mUnlockCharSkinDic[2]);
        Assert.Equal(2, CacheData.Instance.GetCurrentCharacterId());
        Assert.Equal("ann", CacheData.Instance.GetPlayerName());
        Assert.True(info.mTutorialComplete);
        Assert.Contains((int)AchievementEnum.eSupperJumper, info.mCompleteAchievementList);
        // the purchase flag is never kept: every start is unpaid
        Assert.False(info.mPay);
        Assert.False(GameSetting.instance.enableMusic);
        Assert.True(GameSetting.instance.enableSfx);
        Assert.Equal((int)CameraSwitchSpeed.Fast, GameSetting.instance.CameraSwitchSpeed);
    }
}
