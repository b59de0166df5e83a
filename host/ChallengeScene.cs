// The challenge scene ("Challenge"), built as the scene file would: ChallengeLevController, its screens and the course.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// Builds the challenge scene's objects in code when the scene named for Level.Challenge loads,
    /// because Register hands Build to SceneManager under that name. Build creates the course, the
    /// music, the camera rig, the HUD screens and, last of all, the ChallengeLevController, then
    /// stores the already-built objects in the controller's fields. The order matters in two
    /// places: the course must exist before GameObject.Find looks for the level-end object, and the
    /// board UI must exist before the start screen, which keeps a reference to it. Each screen is
    /// put together from small helpers that create named GameObjects under a parent, and
    /// SceneParts.Fill is called on each component only after this code has set its fields.
    /// </summary>
    public static class ChallengeScene
    {
        // the map whose course the challenge scene holds (one without the tutorial's triggers)
        const int MAP_ID = 2;
        // slots of each action list on the screens
        const int ACTION_SLOTS = 10;

        public static void Register()
        {
            // The scene name comes from LevelManager for Level.Challenge, so the registered
            // builder and any later load by that level's name use the same string.
            SceneManager.RegisterScene(LevelManager.Instance.GetLevelName(Level.Challenge), Build);
        }

        static void Build()
        {
            // the course first: SpawnPos, the end zone, the road flags and respawn points
            RunScene.RegisterPrefabs();
            // The "Course" object becomes the parent of everything BuildCourse creates for MAP_ID,
            // which keeps the course in one subtree.
            GameObject course = new GameObject("Course");
            // This has to run before the level-end lookup below, because GameObject.Find only sees
            // objects that are already in the scene.
            RunScene.BuildCourse(MAP_ID, course.transform);

            // The music object gets its AudioSource before BoardLevBgm is added, so the source
            // already exists when that component starts up.
            GameObject bgm = new GameObject("BoardLevBgm");
            bgm.AddComponent<AudioSource>();
            bgm.AddComponent<BoardLevBgm>();

            // the camera rig the player camera follows with, and the controller's laser under the camera
            GameObject rig = new GameObject("CameraRig");
            // The hierarchy is rig → Pivot → Main Camera. The controller is given the rig itself
            // as mCameraPivot, while PlayerCamera keeps the inner Pivot.
            PlayerCamera playerCamera = rig.AddComponent<PlayerCamera>();
            playerCamera.mPivot = Child("Pivot", rig.transform);
            GameObject cameraObj = Child("Main Camera", playerCamera.mPivot.transform);
            // The MainCamera tag is what Unity's Camera.main looks up.
            cameraObj.tag = "MainCamera";
            cameraObj.AddComponent<Camera>();
            // The laser sits under the camera, so it moves with the camera. The controller gets it
            // as mGvrLaserPointer.
            GvrLaserPointer laser = Add<GvrLaserPointer>("GvrLaserPointer", cameraObj.transform);

            // the anchor the camera and the HUD move to at the end of the run: at the end zone
            GameObject levEnd = GameObject.Find(PlayerController.OBJ_LEV_END);
            // If the course has no level-end object, the anchor is created at the scene root
            // instead of failing. With a null parent, Child simply skips SetParent.
            GameObject endAnchor = Child("LevEndController", levEnd != null ? levEnd.transform : null);

            // the HUD: the board's playing view, the end screens, the message box and the loading screen
            GameObject uiRoot = new GameObject("UIRoot");
            // The board UI is built first because its handler is passed to BuildStartUI further
            // down.
            Screen_bord_ui_handler bord = BuildBoardUI(uiRoot.transform);
            // The result and respond screens come back already deactivated, and the controller
            // receives them as GameObjects.
            GameObject resultUI = BuildResultUI(uiRoot.transform);
            GameObject respondUI = BuildRespondUI(uiRoot.transform);
            BuildMessagebox(uiRoot.transform);
            // The loading screen is the third object under UIRoot. The controller gets its
            // GameObject as mLoadingUI.
            UI_Loading loading = Add<UI_Loading>("LoadingUI", uiRoot.transform);
            SceneParts.Fill(loading);

            // the start screen puts itself at SpawnPos
            Screen_challenge_start_ui_handler start = BuildStartUI(bord);

            GameObject mainLogic = new GameObject("MainLogic");
            // The controller is added last, so every object it refers to exists before its fields
            // are set.
            ChallengeLevController controller = mainLogic.AddComponent<ChallengeLevController>();
            controller.mStratUI = start.gameObject;
            controller.mUIRoot = uiRoot;
            controller.mLoadingUI = loading.gameObject;
            controller.mObjCharllengeEndUI = resultUI;
            controller.mObjCharllengeRespondEndUI = respondUI;
            controller.mCameraPivot = rig;
            controller.mObjLevEndControllerPar = endAnchor;
            controller.mGvrLaserPointer = laser;
            // Fill runs after the explicit assignments, on a controller whose fields above are
            // already set.
            SceneParts.Fill(controller);
        }

        /// <summary>
        /// Builds the board's playing view, a top panel of eight texts, two action lists of
        /// ACTION_SLOTS slots each, and four buttons. Each button is stored twice: as a Button and
        /// as its GameObject.
        /// </summary>
        static Screen_bord_ui_handler BuildBoardUI(Transform parent)
        {
            Screen_bord_ui_handler bord = Add<Screen_bord_ui_handler>("BoardUI", parent);
            Transform playing = Child("mPlayingUI", bord.transform).transform;
            bord.mPlayingUI = playing.gameObject;
            bord.mEnergyPanel = Child("mEnergyPanel", playing);
            bord.mTopPanel = Child("mTopPanel", playing);
            Transform top = bord.mTopPanel.transform;
            bord.mTxtMyName = Add<Text>("mTxtMyName", top);
            bord.mTxtMyRoleName = Add<Text>("mTxtMyRoleName", top);
            bord.mTxtMyBoardScore = Add<Text>("mTxtMyBoardScore", top);
            bord.mTxtOpName = Add<Text>("mTxtOpName", top);
            bord.mTxtOpRoleName = Add<Text>("mTxtOpRoleName", top);
            bord.mTxtOpBoardScore = Add<Text>("mTxtOpBoardScore", top);
            bord.mTxtTurnInfo = Add<Text>("mTxtTurnInfo", top);
            bord.mTxtTypeName = Add<Text>("mTxtTypeName", top);
            bord.mActionInfoLeft = Child("mActionInfoLeft", playing);
            // The left and right lists use identical slot names, Action1 through Action10, each
            // holding a "Text" child. They are told apart only by their parent panel.
            bord.mLeftActionList = Slots(bord.mActionInfoLeft.transform, "Action", "Text");
            bord.mActionInfoRight = Child("mActionInfoRight", playing);
            bord.mRightActionList = Slots(bord.mActionInfoRight.transform, "Action", "Text");

            // Btn adds the handler method of this same board handler as the onClick listener, so
            // clicking the button calls straight into bord.
            bord.mUiBtnWatchAgain = Btn("mBtnWatchAgain", playing, bord.BtnWatchAgainHandler, "Watch again");
            bord.mBtnWatchAgain = bord.mUiBtnWatchAgain.gameObject;
            bord.mUiBtnMyTurn = Btn("mBtnStartMyTurn", playing, bord.BtnStartMyTurnHandler, "My turn");
            bord.mBtnStartMyTurn = bord.mUiBtnMyTurn.gameObject;
            bord.mUiBtnGiveUp = Btn("mBtnGiveUp", playing, bord.GiveUpHandler, "Give up");
            bord.mBtnGiveUp = bord.mUiBtnGiveUp.gameObject;
            bord.mUiBtnStart = Btn("mBtnPlay", playing, bord.BtnPlayHandler, "Play");
            bord.mBtnPlay = bord.mUiBtnStart.gameObject;
            SceneParts.Fill(bord);
            return bord;
        }

        static Screen_challenge_start_ui_handler BuildStartUI(Screen_bord_ui_handler bord)
        {
            // A null parent leaves the start screen at the scene root, outside UIRoot.
            Screen_challenge_start_ui_handler start = Add<Screen_challenge_start_ui_handler>("StartUI", null);
            start.mBordUIhandler = bord;
            start.mPos = new Vector3(0f, 2f, 4f);
            // The Start and Watch buttons both call GameStart.
            start.mBtnStart = Btn("objBtnStart", start.transform, start.GameStart, "Start");
            start.objBtnStart = start.mBtnStart.gameObject;
            start.mBtnWatch = Btn("objBtnReplay", start.transform, start.GameStart, "Watch");
            start.objBtnReplay = start.mBtnWatch.gameObject;
            start.objPreOpResult = Child("objPreOpResult", start.transform);
            // Continue is a child of objPreOpResult, so activating or deactivating that panel
            // shows or hides the button along with it.
            start.mBtnNext = Btn("mBtnNext", start.objPreOpResult.transform, start.BtnContinueHandler, "Continue");
            SceneParts.Fill(start);
            return start;
        }

        static GameObject BuildResultUI(Transform parent)
        {
            Screen_challenge_result_ui_handler result = Add<Screen_challenge_result_ui_handler>("ChallengeResultUI", parent);
            // The Text child in each slot here is named "text", in lower case, whereas the board
            // UI uses "Text". Anything that looks a slot's label up by name has to use the
            // matching case.
            result.mActionList = Slots(result.transform, "Action", "text");
            result.mBtnContinue = Btn("mBtnContinue", result.transform, result.BtnContinueClick, "Continue");
            SceneParts.Fill(result);
            // The screen is deactivated only after Fill, so Fill runs on it while it is still
            // active.
            result.gameObject.SetActive(false);
            return result.gameObject;
        }

        static GameObject BuildRespondUI(Transform parent)
        {
            Screen_challenge_respond_ui_handler respond = Add<Screen_challenge_respond_ui_handler>("ChallengeRespondUI", parent);
            // The respond screen has two panels: the action comparison with success or fail, and
            // the board-score result that the Next button finishes.
            Transform list = Child("mActionListResult", respond.transform).transform;
            respond.mActionListResult = list.gameObject;
            respond.mLeftActionList = Slots(Child("Left", list).transform, "Action", "text");
            respond.mRightActionList = Slots(Child("Right", list).transform, "Action", "text");
            respond.mtxtOpName = Add<Text>("mtxtOpName", list);
            respond.mtxtMyName = Add<Text>("mtxtMyName", list);
            respond.mObjSuccess = Child("mObjSuccess", list);
            // Each of the Success and Fail panels carries its own fixed label. The screen chooses
            // between them by showing one panel.
            Add<Text>("Text", respond.mObjSuccess.transform).text = "Success";
            respond.mObjFail = Child("mObjFail", list);
            Add<Text>("Text", respond.mObjFail.transform).text = "Fail";
            respond.mBtnContinue = Btn("mBtnContinue", list, respond.BtnContinueShowScoreHandler, "Continue");

            Transform board = Child("mBoardResult", respond.transform).transform;
            respond.mBoardResult = board.gameObject;
            respond.mtxtResultOpName = Add<Text>("mtxtResultOpName", board);
            respond.mtxtResultMyName = Add<Text>("mtxtResultMyName", board);
            respond.mtxtBoardLeft = Add<Text>("mtxtBoardLeft", board);
            respond.mtxtBoardRight = Add<Text>("mtxtBoardRight", board);
            respond.mLeftBoardAnima = Child("mLeftBoardAnima", board);
            respond.mRightBoardAnima = Child("mRightBoardAnima", board);
            // The animated score text is a child of the right board animation only.
            respond.mBoardAnimaScoreTxt = Add<Text>("mBoardAnimaScoreTxt", respond.mRightBoardAnima.transform);
            respond.mBtnNext = Btn("mBtnNext", board, respond.BtnContinueHandler, "Next");
            SceneParts.Fill(respond);
            respond.gameObject.SetActive(false);
            return respond.gameObject;
        }

        static void BuildMessagebox(Transform parent)
        {
            Screen_Messagebox_ui_handler box = Add<Screen_Messagebox_ui_handler>("UI_Messagebox", parent);
            SceneParts.Fill(box);
            // The box stays active. It is only moved down by 50 units in local space, and this
            // happens after Fill.
            box.transform.localPosition = new Vector3(0f, -50f, 0f);
        }

        // ---- building blocks ----

        static GameObject Child(string name, Transform parent)
        {
            GameObject go = new GameObject(name);
            // SetParent with worldPositionStays false keeps the new object's local position,
            // rotation and scale, instead of converting its world position into the parent's
            // space.
            if (parent != null) go.transform.SetParent(parent, false);
            return go;
        }

        static T Add<T>(string name, Transform parent) where T : Component
        {
            // Each component gets its own new GameObject, named and parented by Child.
            return Child(name, parent).AddComponent<T>();
        }

        // a labelled button wired to its handler, as the scene file wires onClick
        static Button Btn(string name, Transform parent, UnityAction handler, string label)
        {
            Button button = Add<Button>(name, parent);
            // The listener is the method given by the caller. The button's label goes in a child
            // named "Text".
            button.onClick.AddListener(handler);
            Add<Text>("Text", button.transform).text = label;
            return button;
        }

        // the slots of an action list, each with the Text child the screen writes the action's name to
        static List<GameObject> Slots(Transform parent, string prefix, string textName)
        {
            List<GameObject> slots = new List<GameObject>();
            // Slot names count up from 1. With prefix "Action", the ten slots are Action1 through
            // Action10, and the list keeps them in that order.
            for (int i = 0; i < ACTION_SLOTS; i++)
            {
                GameObject slot = Child(prefix + (i + 1), parent);
                Add<Text>(textName, slot.transform);
                slots.Add(slot);
            }
            return slots;
        }
    }
}
