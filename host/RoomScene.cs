// The menu-and-map scene ("Room"), built as the scene file would: GameController, the menu under UI_Controller,
// and (RunScene) what a run on a map needs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Host.SceneParts;

namespace Host
{
    /// <summary>
    /// Builds the Room scene in code: a menu view under MainUI, a run view under MainGame built by
    /// RunScene.Build, a loading screen, the music and finally the GameController, which holds
    /// references to all of these. Register ties Build to the Room level's name and also registers
    /// the prefabs that the screens load by path through Resources, so those paths resolve whenever
    /// a screen asks for them. BuildMenu creates UI_Controller's hub and then every screen, each
    /// made by a helper that builds the object tree and stores it in the handler's fields, with
    /// SceneParts.Fill called after that. The Child, Add, Path and Fill helpers come in through the
    /// static import of SceneParts and take the parent first. Screens made with Screen&lt;T&gt;
    /// start inactive.
    /// </summary>
    public static class RoomScene
    {
        // slots of the lists: characters (4) or the skins of one (3), boards one a page, rows of the challenge
        // board (3), the opponents list (5), the leaderboard (5 a mode), the achievements of a map (5)
        const int CharacterSlots = 4, SkinSlots = 3, BoardRows = 3, PlayerRows = 5, RankRows = 5, AchievementSlots = 5;

        public static void Register()
        {
            // The builder is registered under the name LevelManager gives for Level.Room.
            SceneManager.RegisterScene(LevelManager.Instance.GetLevelName(Level.Room), Build);
            // Prefabs are registered here rather than inside Build, so the equipment list's prefab
            // path and the preview models can be loaded while the scene is being built.
            RegisterPrefabs();
        }

        static void Build()
        {
            // The map starts empty here. RunScene.Build receives it as the place for the course,
            // and GameController keeps it as mMap.
            GameObject map = new GameObject("Map");

            // the menu view: the VR camera with its controller pointer, and the menu
            GameObject mainUI = new GameObject("MainUI");
            // The menu camera sits at MainUI/VR/PlayerCam, and its MainCamera tag lets Camera.main
            // find it.
            GameObject camera = Path(mainUI, "VR/PlayerCam");
            camera.AddComponent<Camera>();
            camera.tag = "MainCamera";
            // The menu's pointer is a child of the camera. Its laser is passed on to the login
            // screen as the keyboard laser, and the pointer itself goes to the loading screen.
            GameObject pointerMainUI = Child(camera, "GvrControllerPointer");
            GameObject laser = Child(pointerMainUI, "Laser");
            laser.AddComponent<GvrLaserPointer>();
            UI_Controller controller = Add<UI_Controller>(mainUI, "UI_Controller");

            // the run: the game's controller pointer, and RunScene's course, HUD and end screens
            GameObject mainGame = new GameObject("MainGame");
            // The run has its own pointer and laser, kept apart from the menu's. The loading
            // screen holds both pointers, and GameController gets this laser.
            GameObject pointerGame = Child(mainGame, "GvrControllerPointer");
            GvrLaserPointer gameLaser = Add<GvrLaserPointer>(pointerGame, "Laser");
            // RunScene.Build puts the run's parts under mainGame and uses map as the course
            // parent.
            RunScene.Build(mainGame, map);

            // Fill returns the component it receives, so the loading screen can be created, filled
            // and kept in one expression. The two pointer fields are set after Fill has run.
            UI_Loading loading = Fill(new GameObject("UI_Loading").AddComponent<UI_Loading>());
            loading.mGvrControllerPointer_MainUI = pointerMainUI;
            loading.mGvrControllerPointer_Game = pointerGame;

            GameObject bgm = new GameObject("BoardLevBgm");
            bgm.AddComponent<AudioSource>();
            bgm.AddComponent<BoardLevBgm>();

            // The menu is built after the loading screen because UI_Controller.mLoadingUI needs
            // that object.
            BuildMenu(controller, laser, loading.gameObject);

            // GameController is created last, once every object it references exists.
            GameController game = new GameObject("GameController").AddComponent<GameController>();
            game.mLoadingUI = loading.gameObject;
            game.mMap = map;
            game.mMainUI = mainUI;
            game.mMainGame = mainGame;
            game.mGvrLaserPointer = gameLaser;
            // Each of the three snow-effect fields gets a plain, empty GameObject.
            game.mObjSnowEffect_UI = new GameObject("SnowEffect_UI");
            game.mObjSnowEffect_Static = new GameObject("SnowEffect_Static");
            game.mObjSnowEffect = new GameObject("SnowEffect");
        }

        // ---- the menu: UI_Controller and every screen under it ----
        static void BuildMenu(UI_Controller root, GameObject keyboardLaser, GameObject loadingUI)
        {
            GameObject ui = root.gameObject;

            // These are the hub buttons. They are created here, but no listeners are added in this
            // method.
            root.mMainHub = Child(ui, "mMainHub");
            root.mBtn_Character = Add<Button>(root.mMainHub, "mBtn_Character");
            root.mBtn_Equip = Add<Button>(root.mMainHub, "mBtn_Equip");
            root.mBtn_Mode = Add<Button>(root.mMainHub, "mBtn_Mode");
            root.mBtn_Setting = Add<Button>(root.mMainHub, "mBtn_Setting");
            root.mBtn_Leaderboard = Add<Button>(root.mMainHub, "mBtn_Leaderboard");
            root.mBtn_Login = Add<Button>(root.mMainHub, "mBtn_Login");

            // character list: the characters, or the skins of one
            Screen_character_ui_handler character = Screen<Screen_character_ui_handler>(ui, "mCharacterUI");
            character.mRoot = root;
            // Four item slots, Item1 through Item4, are added to the handler's existing mList,
            // which this code never creates. Each item is filled before it is added.
            for (int i = 0; i < CharacterSlots; i++) character.mList.Add(Fill(Add<UI_Player_Item>(character.gameObject, "Item" + (i + 1))).gameObject);
            character.mCurrent_Character_price = Child(character.gameObject, "mCurrent_Character_price");
            character.mCurrent_Character_text = Add<Text>(character.mCurrent_Character_price, "mCurrent_Character_text");
            Fill(character);
            root.mCharacterUI = character.gameObject;

            Screen_skin_ui_handler skin = Screen<Screen_skin_ui_handler>(ui, "mMainSkin");
            skin.mRoot = root;
            // The skin list, unlike the character list, is created here. It is then given
            // SkinSlots items, Item1 through Item3.
            skin.mSkinList = new List<GameObject>();
            for (int i = 0; i < SkinSlots; i++) skin.mSkinList.Add(Fill(Add<UI_Skin_Item>(skin.gameObject, "Item" + (i + 1))).gameObject);
            Fill(skin);
            root.mMainSkin = skin.gameObject;

            // Each Build method returns the screen's GameObject, and UI_Controller keeps that
            // object in the matching field.
            root.mEquipUI = BuildEquip(ui, root);
            root.mModeUI = BuildMode(ui);
            root.mSettingUI = BuildSetting(ui);
            root.mLoginUI = BuildLogin(ui, keyboardLaser);
            root.mLeaderboardUI = BuildLeaderboard(ui);

            root.mConnectingUI = Child(ui, "mConnectingUI");
            root.mLoadingUI = loadingUI;
            // Screen<T> makes the return screen inactive, and its handler is filled afterwards
            // through GetComponent.
            root.mReturnUI = Screen<Screen_returnVR_ui_handler>(ui, "mReturnUI").gameObject;
            Fill(root.mReturnUI.GetComponent<Screen_returnVR_ui_handler>());
            root.mReturnBtn = Child(ui, "mReturnBtn");
            root.mDemoUI = Child(ui, "mDemoUI");
            root.mFBTimerUI = Child(ui, "mFBTimerUI");

            // UI_Room is created without Screen<T>, so it stays active. Its hub is the main hub
            // built above.
            Screen_room_ui_handler room = Add<Screen_room_ui_handler>(ui, "UI_Room");
            room.mHub = root.mMainHub;
            Fill(room);
            // mLocker is not set anywhere in this method, so this line relies on Fill having
            // supplied it.
            room.mLocker.SetActive(false);

            // the message boxes stay active (their observers register in Awake/Start) and are hidden below the view
            Screen_Messagebox_ui_handler box = Fill(Add<Screen_Messagebox_ui_handler>(ui, "UI_Messagebox"));
            // The VR message box is moved 50 units down.
            box.transform.localPosition = new Vector3(0f, -50f, 0f);

            // The flat message box gets the same offset as the VR one.
            Screen_Messagebox_nonVR_ui_handler nonVR = Fill(Add<Screen_Messagebox_nonVR_ui_handler>(ui, "UI_Messagebox_nonVR"));
            nonVR.transform.localPosition = new Vector3(0f, -50f, 0f);
            // the flat box's label, set in the scene (the handler keeps what its callers give it for the event)
            nonVR.mInfo.text = TextManager.GetInstance().GetText(179);

            // The board message box is not passed to Fill. Its win and lose panels are built and
            // assigned here, and both start hidden.
            Screen_Messagebox_board_handler boardBox = Add<Screen_Messagebox_board_handler>(ui, "UI_Messagebox_board");
            boardBox.mWin = Child(boardBox.gameObject, "mWin");
            boardBox.mInfo_Win = Add<Text>(boardBox.mWin, "mInfo_Win");
            boardBox.mBtn_Ok_Win = Add<Button>(boardBox.mWin, "mBtn_Ok_Win");
            boardBox.mLose = Child(boardBox.gameObject, "mLose");
            boardBox.mInfo_Lose = Add<Text>(boardBox.mLose, "mInfo_Lose");
            boardBox.mBtn_Ok_Lose = Add<Button>(boardBox.mLose, "mBtn_Ok_Lose");
            // This box sits 20 units down, less than the other two boxes.
            boardBox.transform.localPosition = new Vector3(0f, -20f, 0f);
            boardBox.mWin.SetActive(false);
            boardBox.mLose.SetActive(false);
        }

        static GameObject BuildEquip(GameObject ui, UI_Controller root)
        {
            // The equipment screen has two paged board lists (the second stored as
            // mScrollRect_Robot), three stat rows and a coin readout.
            Screen_equip_ui_handler equip = Screen<Screen_equip_ui_handler>(ui, "mEquipUI");
            equip.mRoot = root;
            equip.mScrollRect = EquipList(equip, "mScrollRect");
            equip.mScrollRect_Robot = EquipList(equip, "mScrollRect_Robot");
            equip.mMoveSpeed = StatRow(equip.gameObject, "mMoveSpeed");
            equip.mRotateSpeed = StatRow(equip.gameObject, "mRotateSpeed");
            equip.mBalance = StatRow(equip.gameObject, "mBalance");
            equip.mCurrentCoin = Child(equip.gameObject, "mCurrentCoin");
            equip.mText_CurrentEquipCoin = Add<Text>(equip.mCurrentCoin, "mText_CurrentEquipCoin");
            return Fill(equip).gameObject;
        }

        // a paged list of boards, one board a page, with its arrows
        static UI_ScrollRect EquipList(Screen_equip_ui_handler equip, string name)
        {
            // The item group sits on the same object as the scroll rect.
            UI_ScrollRect list = Add<UI_ScrollRect>(equip.gameObject, name);
            UI_Equip_ItemGroup group = list.gameObject.AddComponent<UI_Equip_ItemGroup>();
            group.mRoot = equip;
            // The prefab path is the one RegisterPrefabs registers, and Register calls
            // RegisterPrefabs, so the load happens after that registration.
            group.prefab = Resources.Load<GameObject>(EquipItemPrefab);
            Fill(group);
            return list;
        }

        static GameObject StatRow(GameObject parent, string name)
        {
            // Each stat row holds three sliders as children: Slider_green, Slider_red and Slider.
            GameObject row = Child(parent, name);
            Add<Slider>(row, "Slider_green");
            Add<Slider>(row, "Slider_red");
            Add<Slider>(row, "Slider");
            return row;
        }

        // the mode hub: time attack, high score and the online board, with the map page, the achievements,
        // the challenge board and the opponents list
        static GameObject BuildMode(GameObject ui)
        {
            // This is the mode hub. Its map page, achievements and opponents list start hidden,
            // and the whole screen starts inactive because it is created with Screen<T>.
            Screen_door_ui_handler door = Screen<Screen_door_ui_handler>(ui, "mModeUI");
            door.mHub = Child(door.gameObject, "mHub");
            door.mBtn_TimeMode = Add<Button>(door.mHub, "mBtn_TimeMode");
            door.mBtn_HighScore = Add<Button>(door.mHub, "mBtn_HighScore");
            door.mBtn_Copycat = Add<Button>(door.mHub, "mBtn_Copycat");

            UI_Mode_ItemGroup maps = Add<UI_Mode_ItemGroup>(door.gameObject, "mModeGo");
            // The map page gets four labelled buttons, Map1 through Map4, added to the group's
            // existing mMaps list.
            for (int i = 0; i < 4; i++) maps.mMaps.Add(Labelled<Button>(maps.gameObject, "Map" + (i + 1)));
            door.mModeGo = maps.gameObject;
            maps.gameObject.SetActive(false);

            Screen_achievement_ui_handler achievement = Add<Screen_achievement_ui_handler>(door.gameObject, "mAchievement");
            achievement.mMode = door;
            achievement.mAch = new GameObject[AchievementSlots];
            for (int i = 0; i < AchievementSlots; i++)
            {
                // Every achievement slot is a button with an icon, an arrow child and a
                // "Completed" image. That image has an Animator and its own "Icon" child.
                GameObject slot = Add<Button>(achievement.gameObject, "Ach" + (i + 1)).gameObject;
                Add<RawImage>(slot, "Icon");
                Child(slot, "Arroeicon");
                GameObject completed = Add<Image>(slot, "Completed").gameObject;
                completed.AddComponent<Animator>();
                Add<Image>(completed, "Icon");
                achievement.mAch[i] = slot;
            }
            achievement.mInfo = Child(achievement.gameObject, "mInfo");
            achievement.mAchTitle = Add<Text>(achievement.mInfo, "mAchTitle");
            achievement.mAchDes = Add<Text>(achievement.mInfo, "mAchDes");
            achievement.mReward = Add<Text>(achievement.mInfo, "mReward");
            achievement.mCompleted = Child(achievement.mInfo, "mCompleted");
            Fill(achievement);
            // mBtn_Map is not created in this method, so adding the listener only works after Fill
            // has set it. That is why this line comes after Fill.
            achievement.mBtn_Map.onClick.AddListener(achievement.OnClickMap);
            achievement.gameObject.SetActive(false);
            door.mAchievement = achievement.gameObject;

            Screen_board_ui_handler board = Add<Screen_board_ui_handler>(door.gameObject, "mBoard");
            // mListGroup stores one row object per entry, not the items themselves. Each row holds
            // a yellow item and a blue item, which makes six items across three rows.
            board.mListGroup = new GameObject[BoardRows];
            for (int i = 0; i < BoardRows; i++)
            {
                GameObject row = Child(board.gameObject, "Row" + (i + 1));
                Fill(Add<UI_Board_Item>(row, "Item_yellow"));
                Fill(Add<UI_Board_Item>(row, "Item_blue"));
                board.mListGroup[i] = row;
            }
            Fill(board);
            door.mBoard = board.gameObject;

            Screen_playerlist_ui_handler players = Add<Screen_playerlist_ui_handler>(door.gameObject, "mPlayerList");
            players.mListGroup = new GameObject[PlayerRows];
            // Each opponent row is a filled UI_PlayerList_Item, and the array keeps that item's
            // GameObject.
            for (int i = 0; i < PlayerRows; i++) players.mListGroup[i] = Fill(Add<UI_PlayerList_Item>(players.gameObject, "Row" + (i + 1))).gameObject;
            Fill(players);
            players.gameObject.SetActive(false);
            door.mPlayerList = players.gameObject;

            // The door handler is filled last, after all the child screens have been assigned to
            // it.
            return Fill(door).gameObject;
        }

        static GameObject BuildSetting(GameObject ui)
        {
            // The settings screen has two pages: the main page, with its on and off pairs, and the
            // graphics page, which starts hidden.
            Screen_setting_ui_handler setting = Screen<Screen_setting_ui_handler>(ui, "mSettingUI");
            setting.mSetting = Child(setting.gameObject, "mSetting");
            setting.mTutorial_On = Labelled<Button>(setting.mSetting, "mTutorial_On");
            setting.mTutorial_Off = Labelled<Button>(setting.mSetting, "mTutorial_Off");
            setting.mMusic_On = Labelled<Button>(setting.mSetting, "mMusic_On");
            setting.mMusic_Off = Labelled<Button>(setting.mSetting, "mMusic_Off");
            setting.mSound_On = Labelled<Button>(setting.mSetting, "mSound_On");
            setting.mSound_Off = Labelled<Button>(setting.mSetting, "mSound_Off");
            setting.mBtnGraphic = Labelled<Button>(setting.mSetting, "mBtnGraphic");
            setting.mBtnBack = Add<Button>(setting.mSetting, "mBtnBack");
            setting.mVersion = Add<Text>(setting.mSetting, "mVersion");
            // The version text exists but starts hidden.
            setting.mVersion.gameObject.SetActive(false);

            setting.mGraphic = Child(setting.gameObject, "mGraphic");
            setting.mBtnBack_Graphic = Add<Button>(setting.mGraphic, "mBtnBack_Graphic");
            setting.mSpeed = Add<Text>(setting.mGraphic, "mSpeed");
            // The counts here are 3, 4 and 3 options. With count 3, the toggles are
            // CameraSwitchSpeed1 through CameraSwitchSpeed3.
            setting.mCameraSwitchSpeed = ToggleGroup(setting.mGraphic, "CameraSwitchSpeed", 3);
            setting.mSize = Add<Text>(setting.mGraphic, "mSize");
            setting.mMaskSize = ToggleGroup(setting.mGraphic, "MaskSize", 4);
            setting.mLimit = Add<Text>(setting.mGraphic, "mLimit");
            setting.mTextureLimit = ToggleGroup(setting.mGraphic, "TextureLimit", 3);
            setting.mGraphic.SetActive(false);
            return Fill(setting).gameObject;
        }

        // toggles named "<group>1".. under one ToggleGroup, each with its "Text"
        static List<Toggle> ToggleGroup(GameObject parent, string name, int count)
        {
            // In a type position, C# resolves ToggleGroup to UnityEngine.UI's type rather than to
            // this method. The method returns a list of the toggles in creation order.
            ToggleGroup group = Add<ToggleGroup>(parent, name);
            List<Toggle> toggles = new List<Toggle>();
            for (int i = 0; i < count; i++)
            {
                Toggle toggle = Labelled<Toggle>(group.gameObject, name + (i + 1));
                // Putting every toggle into one ToggleGroup lets the group keep at most one of
                // them on at a time.
                toggle.group = group;
                toggles.Add(toggle);
            }
            return toggles;
        }

        static GameObject BuildLogin(GameObject ui, GameObject keyboardLaser)
        {
            Screen_login_ui_handler login = Screen<Screen_login_ui_handler>(ui, "mLoginUI");
            // The keyboard laser is the menu camera's laser, which Build passes in.
            login.mKeyboardLaser = keyboardLaser;
            login.mKeyboard = Child(login.gameObject, "mKeyboard");
            // The keyboard starts hidden. The login screen has three parts: the keyboard, the main
            // login choices and the user-name entry.
            login.mKeyboard.SetActive(false);
            login.mMainLogin = Child(login.gameObject, "mMainLogin");
            login.mBtn_Local = Add<Button>(login.mMainLogin, "mBtn_Local");
            login.mBtn_FB = Add<Button>(login.mMainLogin, "mBtn_FB");
            login.mBtn_Back = Add<Button>(login.mMainLogin, "mBtn_Back");
            login.mUserNameUI = Child(login.gameObject, "mUserNameUI");
            login.mKeyboardText_Name = Add<Text>(login.mUserNameUI, "mKeyboardText_Name");
            login.mKeyboardText = Add<Text>(login.mUserNameUI, "mKeyboardText");
            login.mBtn_Login = Add<Button>(login.mUserNameUI, "mBtn_Login");
            login.mBtn_Back_Name = Add<Button>(login.mUserNameUI, "mBtn_Back_Name");
            return Fill(login).gameObject;
        }

        static GameObject BuildLeaderboard(GameObject ui)
        {
            Screen_leaderboard_ui_handler board = Screen<Screen_leaderboard_ui_handler>(ui, "mLeaderboardUI");
            ToggleGroup group = Add<ToggleGroup>(board.gameObject, "Levels");
            for (int i = 0; i < 4; i++)
            {
                // Level1 through Level4 are created, each with a RawImage child.
                Toggle toggle = Labelled<Toggle>(group.gameObject, "Level" + (i + 1));
                Add<RawImage>(toggle.gameObject, "RawImage");
                // Only the first level's toggle starts on, and it is set before the toggle joins
                // the group.
                toggle.isOn = i == 0;
                toggle.group = group;
                board.mTgl_Level.Add(toggle);
            }
            GameObject timeMode = Child(board.gameObject, "TimeMode");
            GameObject highScore = Child(board.gameObject, "HighScore");
            board.mTimeModeAni = timeMode.AddComponent<Animator>();
            board.mHighScoreModeAni = highScore.AddComponent<Animator>();
            // Each pass of the loop adds a row to both the time-mode panel and the high-score
            // panel, giving five rows each.
            for (int i = 0; i < RankRows; i++)
            {
                board.mTimeModeItem.Add(RankRow(timeMode, "Row" + (i + 1)));
                board.mHighScoreItem.Add(RankRow(highScore, "Row" + (i + 1)));
            }
            return Fill(board).gameObject;
        }

        static UI_Leaderboard_Item RankRow(GameObject parent, string name)
        {
            // The child's name includes a trailing space, so any lookup by that name has to
            // include it.
            UI_Leaderboard_Item row = Add<UI_Leaderboard_Item>(parent, name);
            row.mOther = Child(row.gameObject, "mOther");
            Add<Text>(row.mOther, "Rank_text ");
            return Fill(row);
        }

        // ---- prefabs the screens load ----
        const string EquipItemPrefab = "UI/UI_Equip_Item";

        static void RegisterPrefabs()
        {
            // one board of the equipment list
            Resources.RegisterPrefab(EquipItemPrefab, () => Fill(new GameObject("UI_Equip_Item", typeof(RectTransform)).AddComponent<UI_Equip_Item>()).gameObject);

            // the preview models of the character and skin screens: body and board, with the renderers the screens texture
            Resources.RegisterPrefab("character/UI/Cute_Girl_UI", () => Model("Cute_Girl_UI", "Cute_girl", Part<MeshRenderer>("Skiboard-girl")));
            // The boy model has a single MeshRenderer board part, just as the girl model does. The
            // robot and panda models use two SkinnedMeshRenderer parts each.
            Resources.RegisterPrefab("character/UI/Bruno_UI", () => Model("Bruno_UI", "Bruno", Part<MeshRenderer>("Skiboard-boy")));
            Resources.RegisterPrefab("character/UI/Robot_UI", () => Model("Robot_UI", "Robot",
                Part<SkinnedMeshRenderer>("Robot01"), Part<SkinnedMeshRenderer>("snowboards_001")));
            Resources.RegisterPrefab("character/UI/Panda_UI", () => Model("Panda_UI", "Panda",
                Part<SkinnedMeshRenderer>("snowboards_text_001"), Part<SkinnedMeshRenderer>("snowboards_text_002")));

            // the board models of the equipment screen
            Resources.RegisterPrefab("character/UI/Ski_Single_UI", () => Fill(new GameObject("Ski_Single_UI").AddComponent<SkiAnima>()).gameObject);
            // The two board models differ only in their object names, and each carries a filled
            // SkiAnima.
            Resources.RegisterPrefab("character/UI/Ski_Double_UI", () => Fill(new GameObject("Ski_Double_UI").AddComponent<SkiAnima>()).gameObject);
        }

        static Action<GameObject> Part<T>(string name) where T : Component
        {
            // Nothing is created when Part is called. It returns an action that later adds a T
            // child named name to whatever board object it is given.
            return board => Add<T>(board, name);
        }

        static GameObject Model(string name, string bodyMesh, params Action<GameObject>[] boardParts)
        {
            // For example, Robot_UI ends up with Robot_UI/boby/Robot, Robot_UI/Huaban/Robot01 and
            // Robot_UI/Huaban/snowboards_001.
            GameObject model = new GameObject(name);
            GameObject body = Animated(model, "boby");
            Add<SkinnedMeshRenderer>(body, bodyMesh);
            GameObject board = Animated(model, "Huaban");
            // The parts run in the order they were passed, each adding its child under the board
            // object.
            foreach (Action<GameObject> part in boardParts) part(board);
            return model;
        }

        static GameObject Animated(GameObject parent, string name)
        {
            // Each animated part has an Animator and a PlayerAnima_UI on the same GameObject.
            GameObject go = Add<Animator>(parent, name).gameObject;
            go.AddComponent<PlayerAnima_UI>();
            return go;
        }

        // a control with its label child "Text"
        static T Labelled<T>(GameObject parent, string name) where T : Component
        {
            // The label is always a child named "Text", and its content is left for the screen to
            // set.
            T control = Add<T>(parent, name);
            Add<Text>(control.gameObject, "Text");
            return control;
        }

        // a screen: shown by activating it, so it starts inactive
        static T Screen<T>(GameObject parent, string name) where T : Component
        {
            T screen = Add<T>(parent, name);
            // The screen is deactivated right away, so callers fill it and store it while it is
            // inactive.
            screen.gameObject.SetActive(false);
            return screen;
        }
    }
}
