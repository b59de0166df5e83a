/*
 * Drives the main menu as a player would. Every test starts a game with TestHost.StartGame, clicks
 * object paths under MainUI/UI_Controller, types names, advances frames and reads the "show" dump
 * of each label's text. Restart starts the program again on the same PlayerPrefs and server files,
 * so a test can check what survives a new start. OtherPlayer and direct Server.Instance calls seed
 * accounts, scores and challenges on the in-process server. Checks go both to the shown text and
 * to singletons such as CacheData, GameDataManager, AccountService and Server.Instance.
 */
using System.Collections.Generic;
using GameServer;
using UnityEngine;
using Xunit;

/// <summary>
/// The menu's jobs, run as a player runs them: the "Room" scene as the host loads it, then clicks, typing and show.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Prefix of every menu path, so paths in the tests start below UI_Controller.
    /// </summary>
    const string UI = "MainUI/UI_Controller/";

    // a pointer click on the menu object at PATH (under UI_Controller), then a frame
    static void Click(string path) { TestHost.Click(UI + path); }

    /// <summary>
    /// The dump has one "path: text" entry per label. Checks that end in Environment.NewLine pin
    /// the whole value rather than just its start.
    /// </summary>
    static string Show() { return TestHost.Run("show"); }

    /// <summary>
    /// True only when GameObject.Find locates the full path. The tests use it to tell whether a
    /// panel is showing.
    /// </summary>
    static bool Active(string path) { return GameObject.Find(UI + path) != null; }

    /// <summary>
    /// The frame after the login click lets the sign-in finish, so the success message box and its
    /// Ok button exist to be clicked.
    /// </summary>
    static void SignIn(string name)
    {
        Click("mMainHub/mBtn_Login");
        Click("mLoginUI/mMainLogin/mBtn_Local");
        TestHost.Run("type " + name);
        Click("mLoginUI/mUserNameUI/mBtn_Login");
        TestHost.Run("frames 1");
        Click("UI_Messagebox/mBtn_Ok");
    }

    /// <summary>
    /// Leaves the return-to-VR screen and the success message open. Callers close them, as the
    /// leaderboard test does with mBtn_ReturnVR and then Ok.
    /// </summary>
    static void FacebookSignIn()
    {
        Click("mMainHub/mBtn_Login");
        Click("mLoginUI/mMainLogin/mBtn_FB");
        TestHost.Run("frames 1");
    }

    // the program started again on the same PlayerPrefs and server files
    static void Restart()
    {
        // Host.Program.Start runs after the reset, so the new start rebuilds its state only from
        // what was saved.
        TestHost.Restart();
        Host.Program.Start();
    }

    // an account made on the server as another player would, with its best results per map index
    static ServerAccount OtherPlayer(string name, int mapIndex, int score, int time)
    {
        ServerAccount account;
        Server.Instance.SignIn(name, out account);
        Server.Instance.SetPlayerData(account.UId, "", new Dictionary<int, int> { { mapIndex, score } }, new Dictionary<int, int> { { mapIndex, time } });
        return account;
    }

    [Fact]
    public void SignInWithATypedNameCutTo14()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Login");
        Click("mLoginUI/mMainLogin/mBtn_Local");
        TestHost.Run("type Alexandrina Longname");
        // Typing "Alexandrina Longname" keeps only 14 characters, "Alexandrina Lo". The trailing
        // newline proves nothing follows the cut.
        Assert.Contains("mUserNameUI/mKeyboardText: Alexandrina Lo" + System.Environment.NewLine, Show());
        Click("mLoginUI/mUserNameUI/mBtn_Login");
        TestHost.Run("frames 1");

        Assert.Contains("UI_Messagebox/mInfo: Signed in successfully.", Show());
        Assert.Equal("Alexandrina Lo", CacheData.Instance.GetPlayerName());
        // The cut name is also what the server account holds, found through the UId that
        // AccountService keeps as a string.
        Assert.Equal("Alexandrina Lo", Server.Instance.FindAccount(long.Parse(AccountService.Instance.UId)).Name);

        // the next start signs in to the online board with the kept name, to the same account
        string uid = AccountService.Instance.UId;
        // After the restart there is no SignIn call: opening Copycat signs in with the kept name.
        // The two frames let the board load, and the unchanged UId shows it is the same account.
        Restart();
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
        Assert.Contains("mModeUI/mBoard/mTxt_Name: Alexandrina Lo", Show());
        Assert.Equal(uid, AccountService.Instance.UId);
    }

    [Fact]
    public void AnEmptyNameDoesNothing()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Login");
        Click("mLoginUI/mMainLogin/mBtn_Local");
        // Login is clicked with nothing typed.
        Click("mLoginUI/mUserNameUI/mBtn_Login");
        TestHost.Run("frames 2");

        // Two frames later, both the name screen and its keyboard still show, and AccountService
        // has no UId.
        Assert.True(Active("mLoginUI/mUserNameUI"));
        Assert.True(Active("mLoginUI/mKeyboard"));
        Assert.Empty(AccountService.Instance.UId);
    }

    [Fact]
    public void FacebookSignInGoesOutOfVRAndBack()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Login");
        Click("mLoginUI/mMainLogin/mBtn_FB");
        // Leaving VR and showing the return screen happen on the click itself, before any frame
        // runs.
        Assert.False(UI_Controller.Static.InVRMode);
        Assert.True(Active("mReturnUI"));

        TestHost.Run("frames 1");
        // One frame later the sign-in is done, and the server holds an account bound to the
        // plugin's user id.
        Assert.True(FacebookUnityPlugin.IsLogin());
        Assert.Contains("UI_Messagebox/mInfo: Signed in successfully.", Show());
        Assert.NotNull(Server.Instance.FindAccountByFB(FacebookUnityPlugin.GetUserID()));

        Click("mReturnUI/mBtn_ReturnVR");
        Assert.True(UI_Controller.Static.InVRMode);
        Assert.False(Active("mReturnUI"));
    }

    [Fact]
    public void BuyAndSelectACharacterKeptAfterRestart()
    {
        TestHost.StartGame();
        // With 1000 coins, the 500 coin unlock of Bruno leaves 500.
        CacheData.Instance.AddCoin(1000);
        Click("mMainHub/mBtn_Character");
        Click("mCharacterUI/Item2");
        Assert.Contains("mCharacterUI/mName: Bruno", Show());
        Click("mCharacterUI/mBtn_Buy_Character");
        Assert.Contains("UI_Messagebox/mInfo: Unlock this character for 500 coins?", Show());
        Click("UI_Messagebox/mBtn_Yes");
        Assert.Contains("mCharacterUI/mCoin: 500", Show());
        Click("mCharacterUI/mBtn_Select_Character");

        Restart();
        Click("mMainHub/mBtn_Character");
        string shown = Show();
        // After the restart, Item2 still carries the select mark, and the coin count was saved
        // along with it.
        Assert.Contains("mCharacterUI/Item2/mSelect_Text", shown);
        Assert.Contains("mCharacterUI/mName: Bruno", shown);
        Assert.Contains("mCharacterUI/mCoin: 500", shown);
    }

    [Fact]
    public void TooFewCoinsBuyNothingAndTheScreenComesBack()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Character");
        Click("mCharacterUI/Item2");
        Click("mCharacterUI/mBtn_Buy_Character");
        // The character name hides while the message box is open. Clicking Ok brings the buy
        // button back.
        Assert.False(Active("mCharacterUI/mName"));
        Assert.Contains("UI_Messagebox/mInfo: You don't have enough coins.", Show());

        Click("UI_Messagebox/mBtn_Ok");
        Assert.True(Active("mCharacterUI/mBtn_Buy_Character"));
        // Nothing was unlocked and no coins were taken.
        Assert.DoesNotContain(2, CacheData.Instance.PlayerInfo.mUnlockCharList);
        Assert.Equal(0, CacheData.Instance.PlayerInfo.mCoinValue);
    }

    [Fact]
    public void BuyAndSelectASkinKeptAfterRestart()
    {
        TestHost.StartGame();
        CacheData.Instance.AddCoin(1000);
        Click("mMainHub/mBtn_Character");
        Click("mCharacterUI/mBtn_Skin_Character");
        Click("mMainSkin/Item2");
        Click("mMainSkin/mBtnBuy");
        Assert.Contains("UI_Messagebox/mInfo: Buy this skin for 300 coins?", Show());
        Click("UI_Messagebox/mBtn_Yes");
        Click("mMainSkin/mBtnSelect");
        // The 300 coin skin leaves 700 of 1000.
        Assert.Contains("mMainSkin/mSkinCoin: 700", Show());

        Restart();
        Click("mMainHub/mBtn_Character");
        Click("mCharacterUI/mBtn_Skin_Character");
        string shown = Show();
        Assert.Contains("mMainSkin/Item2/mSelect_Text", shown);
        // After the restart, the price label is gone from Item2 because the skin is owned.
        Assert.DoesNotContain("mMainSkin/Item2/mSkinPrice", shown);
        Assert.Equal(2, GameDataManager.instance.CurrentPlayerSkinId);
    }

    [Fact]
    public void BuyAndSelectASingleSkiAndADoubleBoardKeptAfterRestart()
    {
        TestHost.StartGame();
        CacheData.Instance.AddCoin(1000);
        Click("mMainHub/mBtn_Equip");
        Click("mEquipUI/mScrollRect/mRight");
        Click("mEquipUI/mScrollRect/1");
        Assert.Contains("mEquipUI/mText_Name: Sprint Skis", Show());
        Click("mEquipUI/mBtn_Buy");
        Click("UI_Messagebox/mBtn_Yes");
        Click("mEquipUI/mBtn_Select");

        // a weaker board, then a stronger one: the plain speed bar is back at the equipped 3 of 10
        Click("mEquipUI/mScrollRect/mLeft");
        // Pages left to the weaker board and then twice right to the stronger one, clicking each
        // without buying it.
        Click("mEquipUI/mScrollRect/0");
        Click("mEquipUI/mScrollRect/mRight");
        Click("mEquipUI/mScrollRect/mRight");
        Click("mEquipUI/mScrollRect/2");
        // Compared to three decimal places, since the slider value is a float.
        Assert.Equal(0.3f, GameObject.Find(UI + "mEquipUI/mMoveSpeed/Slider").GetComponent<UnityEngine.UI.Slider>().value, 3);

        Click("mEquipUI/mBtn_Switch_Double");
        Click("mEquipUI/mScrollRect_Robot/mRight");
        Click("mEquipUI/mScrollRect_Robot/1");
        Click("mEquipUI/mBtn_Buy");
        Click("UI_Messagebox/mBtn_Yes");
        Click("mEquipUI/mBtn_Select");
        // The skis and the double board together leave 600 of the 1000 coins.
        Assert.Contains("mEquipUI/mText_Coin: 600", Show());

        Restart();
        // Checked right after the restart, before any menu is opened, so the ids come from the
        // saved data alone.
        Assert.Equal(2, GameDataManager.instance.CurrentSingleEquipId);
        Assert.Equal(12, GameDataManager.instance.CurrentDoubleEquipId);
        Click("mMainHub/mBtn_Equip");
        // The single-equipment screen opens again on the saved skis.
        Assert.Contains("mEquipUI/mText_Name: Sprint Skis", Show());
    }

    [Fact]
    public void EachSettingChangesAndIsKeptAfterRestart()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Setting");
        // Each On button turns its setting off, which is why the restarted screen shows the Off
        // labels.
        Click("mSettingUI/mSetting/mTutorial_On");
        Click("mSettingUI/mSetting/mMusic_On");
        Click("mSettingUI/mSetting/mSound_On");
        Click("mSettingUI/mSetting/mBtnGraphic");
        Click("mSettingUI/mGraphic/CameraSwitchSpeed/CameraSwitchSpeed3");
        Click("mSettingUI/mGraphic/MaskSize/MaskSize4");
        Click("mSettingUI/mGraphic/TextureLimit/TextureLimit1");

        Restart();
        Click("mMainHub/mBtn_Setting");
        string shown = Show();
        Assert.Contains("mTutorial_Off/Text", shown);
        Assert.Contains("mMusic_Off/Text", shown);
        Assert.Contains("mSound_Off/Text", shown);
        Click("mSettingUI/mSetting/mBtnGraphic");
        Screen_setting_ui_handler setting = Object.FindObjectOfType<Screen_setting_ui_handler>();
        // The toggle arrays are zero-based, so the CameraSwitchSpeed3 button is element 2 and
        // MaskSize4 is element 3. The second check in each pair shows another toggle of the same
        // array is off.
        Assert.True(setting.mCameraSwitchSpeed[2].isOn && !setting.mCameraSwitchSpeed[0].isOn);
        Assert.True(setting.mMaskSize[3].isOn && !setting.mMaskSize[0].isOn);
        Assert.True(setting.mTextureLimit[0].isOn && !setting.mTextureLimit[2].isOn);
        // The first TextureLimit button is stored as 3, so that setting's number is not the
        // button's number.
        Assert.Equal((3, 4, 3), (GameSetting.instance.CameraSwitchSpeed, GameSetting.instance.GoggleSize, GameSetting.instance.TextureLimit));
    }

    [Fact]
    public void TheAchievementsOfAMapShowTheirTexts()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_TimeMode");
        // "enter" and "exit" send pointer enter and exit to the object, so the achievement info
        // opens on hover alone.
        TestHost.Run("enter " + UI + "mModeUI/mAchievement/Ach2");
        string shown = Show();
        Assert.Contains("mAchievement/mInfo/mAchTitle: Speed Master", shown);
        Assert.Contains("mAchievement/mInfo/mAchDes: Get 3 stars in Speed mode on this map.", shown);
        Assert.Contains("mAchievement/mInfo/mReward: 100", shown);

        TestHost.Run("exit " + UI + "mModeUI/mAchievement/Ach2");
        // Leaving the achievement hides its info panel again.
        Assert.False(Active("mModeUI/mAchievement/mInfo"));

        // Hovering Map2 is enough to switch the achievements to that map, giving the "II" title
        // and the 150 reward.
        TestHost.Run("enter " + UI + "mModeUI/mModeGo/Map2");
        TestHost.Run("enter " + UI + "mModeUI/mAchievement/Ach2");
        shown = Show();
        Assert.Contains("mAchievement/mInfo/mAchTitle: Speed Master II", shown);
        Assert.Contains("mAchievement/mInfo/mReward: 150", shown);
    }

    [Fact]
    public void TimeAttackAndHighScoreShowTheMapsOfTheirMode()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_TimeMode");
        Assert.Contains("mModeUI/mModeGo/Map4/Text: Glacier Peak", Show());
        // The Time Attack button sets the Speed game mode along with listing its maps.
        Assert.Equal(GameModeEnum.Speed, GameDataManager.instance.GameMode);

        Click("mModeUI/mAchievement/mBtn_Back");
        Click("mModeUI/mHub/mBtn_HighScore");
        Assert.Contains("mModeUI/mModeGo/Map1/Text: Snow Valley", Show());
        Assert.Equal(GameModeEnum.Score, GameDataManager.instance.GameMode);

        // From the map list, mBtn_Map and then Home lead back to the hub with the map list hidden.
        Click("mModeUI/mAchievement/mBtn_Map");
        Click("mModeUI/mBtn_Home");
        Assert.True(Active("mModeUI/mHub"));
        Assert.False(Active("mModeUI/mModeGo"));
    }

    [Fact]
    public void TheOnlineBoardNeedsASignInFirst()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        Assert.Contains("UI_Messagebox/mInfo: You need an account to play Copycat. Please sign in first.", Show());
        // The board stays closed while the sign-in message shows.
        Assert.False(Active("mModeUI/mBoard"));
        Click("UI_Messagebox/mBtn_Ok");

        SignIn("Alice");
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
        string shown = Show();
        Assert.Contains("mModeUI/mBoard/mTxt_Name: Alice", shown);
        // Once signed in, the board shows the player's name and the empty-board text.
        Assert.Contains("mModeUI/mBoard/mTxt_None: No challenges yet.", shown);
    }

    [Fact]
    public void TheLeaderboardOfEachMapGlobalAndFriends()
    {
        TestHost.StartGame();
        ServerAccount bob = OtherPlayer("Bob", 1, 1200, 75);
        // Bob's Facebook id is what the friends filter matches later. Carol has none.
        Server.Instance.BindFB(bob.UId, "fb-bob", "Bob", "", out bob);
        OtherPlayer("Carol", 1, 900, 80);
        Click("mMainHub/mBtn_Leaderboard");
        TestHost.Run("frames 1");
        // The screen first opens on another map, so Bob's map index 1 results are not listed yet.
        Assert.DoesNotContain("mName: Bob", Show());

        Click("mLeaderboardUI/Levels/Level2");
        string shown = Show();
        Assert.Contains("mLeaderboardUI/TimeMode/Row1/mName: Bob", shown);
        // Bob's 75 seconds beat Carol's 80, so he takes the first time row.
        Assert.Contains("mLeaderboardUI/TimeMode/Row1/mScore: 01:15", shown);
        // In the high scores, Carol's 900 comes second after Bob's 1200.
        Assert.Contains("mLeaderboardUI/HighScore/Row2/mName: Carol", shown);
        Assert.Contains("mLeaderboardUI/HighScore/Row2/mScore: 900", shown);

        List<string> friends = FacebookUnityPlugin.Friends;
        // The friends list is swapped only for this test and put back in finally, so later tests
        // see the old list.
        FacebookUnityPlugin.Friends = new List<string> { "fb-bob" };
        try
        {
            Click("mLeaderboardUI/mBtn_Home");
            FacebookSignIn();
            Click("mReturnUI/mBtn_ReturnVR");
            Click("UI_Messagebox/mBtn_Ok");
            // The player's own best scores are set before the screen opens again, so its fetch
            // includes them.
            Server.Instance.SetPlayerData(GameNetwork.CurrentUId(), "", new Dictionary<int, int> { { 1, 1000 } }, new Dictionary<int, int> { { 1, 70 } });
            // the screen opens again on map 2, still chosen, and its friends are map 2's
            Click("mMainHub/mBtn_Leaderboard");
            // Globally, 1200 (Bob), then the player's 1000, then 900 (Carol), puts Carol in row 3.
            Assert.Contains("mLeaderboardUI/HighScore/Row3/mName: Carol", Show());
            Click("mLeaderboardUI/mBtn_FaceBook");
            shown = Show();
            Assert.Contains("mLeaderboardUI/HighScore/Row1/mName: Bob", shown);
            Assert.DoesNotContain("Carol", shown);
            // the player's own rank among them
            Assert.Contains("mLocalRank_HighScore: Rank: 2", shown);
            Assert.Contains("mLocalRank_TimeMode: Rank: 1", shown);
            // and back to the global ranking of map 2
            Click("mLeaderboardUI/mBtn_Local");
            Assert.Contains("mLeaderboardUI/HighScore/Row3/mName: Carol", Show());
        }
        finally { FacebookUnityPlugin.Friends = friends; }
    }

    [Fact]
    public void TheOpponentsListOffersAChallenge()
    {
        TestHost.StartGame();
        OtherPlayer("Bob", 0, 0, 0);
        SignIn("Alice");
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
        Click("mModeUI/mBoard/mBtn_PlayeList");
        TestHost.Run("frames 1");
        string shown = Show();
        Assert.Contains("mModeUI/mPlayerList/Row1/mTxt_Name: Bob", shown);
        // The list shows Bob in row 1 and has no second row, so it does not show the signed-in
        // player.
        Assert.DoesNotContain("mModeUI/mPlayerList/Row2/", shown);

        Click("mModeUI/mPlayerList/Row1/mBtn_Challenge");
        // The list hides while the confirmation shows. No brings it back.
        Assert.False(Active("mModeUI/mPlayerList"));
        Assert.Contains("UI_Messagebox/mInfo: Challenge Bob to a Copycat duel?", Show());
        Click("UI_Messagebox/mBtn_No");
        Assert.True(Active("mModeUI/mPlayerList"));
    }

    [Fact]
    public void TheOpponentsListPagesOnAfterARefreshShortensIt()
    {
        TestHost.StartGame();
        for (int i = 10; i < 22; i++) OtherPlayer("Rival" + i, 0, 0, 0);
        SignIn("Alice");
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
        Click("mModeUI/mBoard/mBtn_PlayeList");
        Click("mModeUI/mPlayerList/mBtn_Right");
        // The frames let the second page load before the server data changes.
        TestHost.Run("frames 10");
        // five of the twelve leave while the second page shows; the next refresh leaves two on it
        Server.Instance.Request(() => { Server.Instance.Data.Accounts.RemoveRange(7, 5); return Server.OK; });
        // The 500 frames let the list refresh on its own and pick up the shorter account list.
        TestHost.Run("frames 500");
        Click("mModeUI/mPlayerList/mBtn_Left");
        TestHost.Run("frames 10");
        // Paging left must then land on the first page, whose first row is still Rival10.
        Assert.Contains("mModeUI/mPlayerList/Row1/mTxt_Name: Rival10", Show());
    }

    [Fact]
    public void TheOpenChallengeBoardListsTheChallengesInTurn()
    {
        TestHost.StartGame();
        ServerAccount bob = OtherPlayer("Bob", 0, 0, 0);
        ServerAccount alice;
        Server.Instance.SignIn("Alice", out alice);
        int challengeId;
        // Bob creates the challenge to Alice, so the board shows it as her turn.
        Server.Instance.CreateChallenge(bob.UId, alice.UId, "", 1, 1, out challengeId);
        SignIn("Alice");
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
        string shown = Show();
        Assert.Contains("mModeUI/mBoard/Row1/Item_yellow/mTxt_Name: Bob", shown);
        // Item_yellow is the row form with a play button, as clicked next.
        Assert.Contains("mModeUI/mBoard/Row1/Item_yellow/mTxt_Turn: Turn: 1", shown);

        Click("mModeUI/mBoard/Row1/Item_yellow/mBtn_Play");
        Assert.Contains("UI_Messagebox/mInfo: Play your turn against Bob?", Show());
        Click("UI_Messagebox/mBtn_No");
        // Answering No keeps the row on the board.
        Assert.True(Active("mModeUI/mBoard/Row1/Item_yellow"));
    }

    [Fact]
    public void TheBoardPagesOnAfterARefreshShortensIt()
    {
        TestHost.StartGame();
        ServerAccount alice;
        Server.Instance.SignIn("Alice", out alice);
        // Each rival created with OtherPlayer opens one challenge to Alice, seven in all.
        for (int i = 1; i <= 7; i++) Server.Instance.CreateChallenge(OtherPlayer("Rival" + i, 0, 0, 0).UId, alice.UId, "", 1, 1, out _);
        SignIn("Alice");
        Click("mMainHub/mBtn_Mode");
        Click("mModeUI/mHub/mBtn_Copycat");
        TestHost.Run("frames 2");
        Click("mModeUI/mBoard/mBtn_Right");
        // three of the seven end while the second page shows; the next refresh leaves one on it
        Server.Instance.Request(() => { Server.Instance.Data.Challenges.RemoveRange(4, 3); return Server.OK; });
        // The 500 frames let the board refresh on its own before paging back.
        TestHost.Run("frames 500");
        Click("mModeUI/mBoard/mBtn_Left");
        // Paging left lands on the first page, with the oldest challenge, Rival1, in its first
        // row.
        Assert.Contains("mModeUI/mBoard/Row1/Item_yellow/mTxt_Name: Rival1", Show());
    }

    [Fact]
    public void TheRoomStartButtonOpensTheHub()
    {
        TestHost.StartGame();
        Click("mMainHub/mBtn_Setting");
        // Opening the settings hides the main hub.
        Assert.False(Active("mMainHub"));

        Click("UI_Room/mBtnStart");
        // The room's start button hides itself and shows the hub again.
        Assert.False(Active("UI_Room/mBtnStart"));
        Assert.True(Active("mMainHub"));
    }
}
