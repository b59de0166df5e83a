// What a run on a map needs in the "Room" scene: the course of each map, the HUD and the end screens,
// and the player prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Host.SceneParts;

namespace Host
{
    public static class RunScene
    {
        // the road's width, and the height of the walls beside it
        const float RoadWidth = 16f, WallHeight = 6f;
        // a rail's box stands this high on the road, so a player riding through it finds the road under its feet,
        // and is this wide, so a player a little off its line still lands on it
        const float RailHeight = 1.2f, RailWidth = 3f;
        // a ramp rises this much to its lip over RampLength, and runs on RampPast beyond it, so that a jump can be late
        const float RampHeight = 3f, RampLength = 15f, RampPast = 5f;

        /// <summary>Builds the run's objects under mainGame (shown by GameController in a run) and map.</summary>
        public static void Build(GameObject mainGame, GameObject map)
        {
            RegisterPrefabs();
            BuildCourse(GameDataManager.instance.MapID, map.transform);

            // the camera rig that follows the player; its Pivot holds the camera and the goggle mask
            GameObject rig = Child(mainGame, "PlayerCamera");
            PlayerCamera playerCamera = rig.AddComponent<PlayerCamera>();
            playerCamera.mPivot = Child(rig, "Pivot");
            GameObject camera = Add<Camera>(playerCamera.mPivot, "Camera").gameObject;
            camera.tag = "MainCamera";
            UI_Mask mask = Add<UI_Mask>(camera, "UI_Mask");
            Fill(mask);

            BuildHud(mainGame);

            // the end screens: result, achievements, the tutorial-complete dialog, and the connecting notice
            UI_GameResult result = Add<UI_GameResult>(mainGame, "UI_GameResult");
            Fill(result);
            Label(result.mBtn_Back.gameObject, "Back");
            UI_Dialogbox achievements = Add<UI_Dialogbox>(mainGame, "UI_Dialogbox");
            Fill(achievements);
            Label(achievements.mBtn_Ok.gameObject, "OK");
            Screen_Messagebox_ui_handler tutorialEnd = Add<Screen_Messagebox_ui_handler>(mainGame, "UI_Dialogbox_Main_Game");
            Fill(tutorialEnd);
            Label(tutorialEnd.mBtn_Ok.gameObject, "OK");
            Child(mainGame, "UI_Connecting");
        }

        // the HUD: UI_ROOT with UI_GameMain, the start screen and the tutorial prompts
        static void BuildHud(GameObject mainGame)
        {
            GameObject hud = Child(mainGame, "HUD");
            hud.AddComponent<UI_ROOT>();

            UI_GameMain main = Add<UI_GameMain>(hud, "UI_GameMain");
            main.mCounterUI = Child(main.gameObject, "mCounterUI");
            Add<Text>(main.mCounterUI, "Text").text = "3 2 1 GO";
            main.mPlayingUI = Child(main.gameObject, "mPlayingUI");
            GameObject playing = main.mPlayingUI;
            main.mTxtTime = Add<Text>(playing, "mTxtTime");
            main.mTxtScore = Add<Text>(playing, "mTxtScore");
            main.mTxtCoinCounter = Add<Text>(playing, "mTxtCoinCounter");
            main.mTxtEnergyScorePlus = Add<Text>(playing, "mTxtEnergyScorePlus");
            // one energy bar picture a level, from 0 to the table's highest
            GameObject bar = Child(playing, "EnergyBar");
            main.mLevImgEnergyBar = new List<Image>();
            for (int lv = 0; lv <= 5; lv++) main.mLevImgEnergyBar.Add(Add<Image>(bar, "energy_level_" + lv));
            main.mObjEnergyEffect = Add<Animator>(bar, "mObjEnergyEffect").gameObject;
            // the trick names: the name background and three lines
            main.mActionInfo = Child(playing, "mActionInfo");
            main.mAnimaActionNameBg = Add<Animator>(main.mActionInfo, "mAnimaActionNameBg");
            main.mTxtActionInfo1 = Add<Text>(main.mActionInfo, "mTxtActionInfo1");
            main.mTxtActionInfo2 = Add<Text>(main.mActionInfo, "mTxtActionInfo2");
            main.mTxtActionInfo3 = Add<Text>(main.mActionInfo, "mTxtActionInfo3");
            // the popups, each an animated picture with its text
            main.mAnimaRate = Add<Animator>(playing, "mAnimaRate");
            main.mImageIcon = Add<RawImage>(main.mAnimaRate.gameObject, "mImageIcon");
            main.mImageIcon1 = Add<RawImage>(main.mAnimaRate.gameObject, "mImageIcon1");
            main.mAnimaComboInfo = Add<Animator>(playing, "mAnimaComboInfo");
            main.mTxtComboName = Add<Text>(main.mAnimaComboInfo.gameObject, "mTxtComboName");
            main.mAnimaComboScore = Add<Animator>(playing, "mAnimaComboScore");
            main.mTxtCombScore1 = Add<Text>(main.mAnimaComboScore.gameObject, "mTxtCombScore1");
            main.mAnimaJumpFromSlop = Add<Animator>(playing, "mAnimaJumpFromSlop");
            main.mTxtJumpFromSlop = Add<Text>(main.mAnimaJumpFromSlop.gameObject, "mTxtJumpFromSlop");
            main.mAnimaTimePlus = Add<Animator>(playing, "mAnimaTimePlus");
            main.mTxtTimePlusValue = Add<Text>(main.mAnimaTimePlus.gameObject, "mTxtTimePlusValue");

            // the start screen; its button starts the run (it moves under SpawnPos when it starts)
            Screen_game_start_ui_handler start = Add<Screen_game_start_ui_handler>(hud, "UI_GameStart");
            Button startButton = Add<Button>(start.gameObject, "Btn_Start");
            Label(startButton.gameObject, "Start");
            startButton.onClick.AddListener(start.GameStart);

            // the tutorial prompts, one a message of TutorialManager, with the words the prompt shows
            GameObject tutorial = Add<UI_Tutorial>(hud, "UI_Tutorial").gameObject;
            Prompt(tutorial, TutorialManager.MSG_SHOW_TURN, "Push the stick left or right to steer");
            Prompt(tutorial, TutorialManager.MSG_SHOW_JUMP_SLOP, "Jump at the lip of the ramp");
            Prompt(tutorial, TutorialManager.MSG_SHOW_JUMP_RAIL, "Jump onto the rail");
            Prompt(tutorial, TutorialManager.MSG_SHOW_DUCKING, "Push the stick down to duck under the bar");
            Prompt(tutorial, TutorialManager.MSG_SHOW_SPEED, "Energy makes you faster");
            Prompt(tutorial, TutorialManager.MSG_SHOW_MAGNE, "Ride through the coins to collect them");
            Prompt(tutorial, TutorialManager.MSG_SHOW_SPIN, "Push the stick in the air to spin");
            Prompt(tutorial, TutorialManager.MSG_SHOW_INAIR_ACTION, "Press an action button in the air");
            Prompt(tutorial, TutorialManager.MSG_SHOW_INAIR_SPIN_ACTION, "Spin and do an action in one jump");
            Prompt(tutorial, TutorialManager.MSG_SHOW_BALANCE, "Keep your balance on the rail");
            Prompt(tutorial, TutorialManager.MSG_SHOW_SCOREMULTIPLIER, "Land tricks to raise your score multiplier");
        }

        static void Prompt(GameObject tutorial, string msgName, string words)
        {
            Add<Text>(tutorial, msgName).text = words;
        }

        /// <summary>The course of a map under parent: roads falling away in steps, with two ramps, a rail and
        /// a cliff rail, walls, a duck bar and a handrail, rocks, coins of each mode, respawn points and road
        /// flags, the spawn point "SpawnPos" and the end zone "Levend" (direct children), and on map 1 the
        /// tutorial triggers. The maps differ in their lengths and drops.</summary>
        public static GameObject BuildCourse(int mapId, Transform parent)
        {
            int m = Mathf.Clamp(mapId, 1, 4);
            GameObject course = new GameObject("Course" + m);
            course.transform.SetParent(parent, false);
            Course c = new Course(course);

            float drop1 = 10f + 2f * m, drop2 = 36f + 2f * m, cliff = 4f + m;
            float lip1 = 125f + 10f * m;
            float lip2 = lip1 + 115f;
            float y1 = -drop1, y2 = y1 - drop2, y3 = y2 - cliff;
            float cliffEnd = lip2 + 120f, end = cliffEnd + 100f;

            // start: the spawn point, coins, the duck bar, the handrail and rocks, then the first ramp
            Child(course, "SpawnPos").transform.localPosition = new Vector3(0f, 0.05f, 0f);
            c.Road(-10f, lip1, 0f);
            c.Coin("GameScoremode", 30f, 0f); c.Coin("GameScoremode", 35f, 0f); c.Coin("GameScoremode", 40f, 0f);
            c.Coin("GameSpeedmode", 25f, 0f); c.Coin("GameSpeedmode", 45f, 0f);
            c.Duck(60f, 0f);
            c.Handrail(80f, 0f);
            c.Rock(-5f, 95f, 0f); c.Rock(5f, 100f, 0f);
            c.Ramp(lip1, 0f);

            // below the first ramp: the landing, a rail, the second ramp
            c.Road(lip1, lip2, y1);
            c.Coin("GameScoremode", lip1 + 40f, y1); c.Coin("GameScoremode", lip1 + 45f, y1);
            c.Coin("GameSpeedmode", lip1 + 45f, y1);
            c.Rail(GameObjTag.TAG_RAIL, lip1 + 60f, lip1 + 85f, y1, false, false);
            c.Coin("GameScoremode", lip1 + 75f, y1 + RailHeight);
            c.Ramp(lip2, y1);

            // below the second ramp: the landing and the cliff rail over the edge
            c.Road(lip2, cliffEnd, y2);
            c.Coin("GameScoremode", lip2 + 65f, y2);
            c.Rail(GameObjTag.TAG_CLIFF_RAIL, cliffEnd - 30f, cliffEnd, y2, true, m % 2 == 0);

            // below the cliff: the end zone
            c.Road(cliffEnd, end, y3);
            Child(course, PlayerController.OBJ_LEV_END).transform.localPosition = new Vector3(0f, y3, end - 30f);

            if (m == 1)
            {
                c.Trigger(TutorialType.Turn, 10f, 0f);
                c.Trigger(TutorialType.Speed, 20f, 0f);
                c.Trigger(TutorialType.Magne, 40f, 0f);
                c.Trigger(TutorialType.Ducking, 52f, 0f);
                c.Trigger(TutorialType.Jump, lip1 - RampLength - 5f, 0f);
                c.Trigger(TutorialType.LandScore, lip1 + 40f, y1);
                c.Trigger(TutorialType.JumpOnToRail, lip1 + 59f, y1);
            }
            return course;
        }

        // lays out a course along +z; y is the height of the road's top
        class Course
        {
            readonly GameObject m_Root, m_Reborn, m_Flags;

            public Course(GameObject root)
            {
                m_Root = root;
                m_Reborn = Child(root, "RebornPointerManager");
                m_Reborn.AddComponent<RebornPointerManager>();
                m_Flags = Child(root, "RoadFlagManager");
                m_Flags.AddComponent<RoadFlagManager>();
            }

            // a road piece from z0 to z1 with its walls, a respawn point and a flag every 30 units
            public void Road(float z0, float z1, float y)
            {
                float mid = (z0 + z1) * 0.5f, length = z1 - z0;
                Box("Road", new Vector3(0f, y - 0.5f, mid), new Vector3(RoadWidth, 1f, length), GameObjTag.TAG_ROAD);
                float wallX = RoadWidth * 0.5f + 0.5f;
                Box("Wall", new Vector3(-wallX, y + WallHeight * 0.5f, mid), new Vector3(1f, WallHeight, length), GameObjTag.TAG_WALL);
                Box("Wall", new Vector3(wallX, y + WallHeight * 0.5f, mid), new Vector3(1f, WallHeight, length), GameObjTag.TAG_WALL);
                for (float z = z0 + 5f; z <= z1 - 25f; z += 30f)
                {
                    Child(m_Reborn, "Point").transform.localPosition = new Vector3(0f, y + 0.05f, z);
                    Child(m_Flags, "Flag").transform.localPosition = new Vector3(0f, y, z);
                }
            }

            // a ramp rising RampHeight to its lip at z (the Slop's position), from the road at height y
            public void Ramp(float lip, float y)
            {
                GameObject ramp = Box("Slop", new Vector3(0f, y + RampHeight, lip), Vector3.one, GameObjTag.TAG_SLOP);
                float slope = Mathf.Sqrt(RampLength * RampLength + RampHeight * RampHeight);
                ramp.transform.localRotation = Quaternion.Euler(-Mathf.Atan2(RampHeight, RampLength) * Mathf.Rad2Deg, 0f, 0f);
                BoxCollider box = ramp.GetComponent<BoxCollider>();
                box.center = new Vector3(0f, -0.5f, (RampPast - slope) * 0.5f);
                box.size = new Vector3(RoadWidth, 1f, slope + RampPast);
                ramp.AddComponent<Slop>();
            }

            // a rail along the road's middle from z0 to z1, with its mover on the child Pivot; a cliff rail drops
            // its rider to one side at its end
            public void Rail(string tag, float z0, float z1, float y, bool cliffRail, bool dropToLeft)
            {
                GameObject rail = Box(tag, new Vector3(0f, y + RailHeight * 0.5f, (z0 + z1) * 0.5f), new Vector3(RailWidth, RailHeight, z1 - z0), tag);
                SWS.splineMove move = Add<SWS.splineMove>(rail, "Pivot");
                if (cliffRail) move.gameObject.AddComponent<CliffRail>().mDropToLeft = dropToLeft;
                rail.AddComponent<RailView>().mMove = move;
            }

            // a bar across the road at head height, to duck under
            public void Duck(float z, float y)
            {
                Box("Duck", new Vector3(0f, y + 2.1f, z), new Vector3(RoadWidth, 1.8f, 0.5f), GameObjTag.TAG_DUCK);
            }

            // a handrail across the road: its bars are the colliders, and the whole handrail goes when one is hit
            public void Handrail(float z, float y)
            {
                GameObject handrail = Child(m_Root, "DuckHandrail");
                handrail.transform.localPosition = new Vector3(0f, y, z);
                for (int i = 0; i < 2; i++)
                {
                    GameObject bar = Add<BoxCollider>(handrail, "Bar").gameObject;
                    bar.transform.localPosition = new Vector3((i - 0.5f) * RoadWidth * 0.5f, 1.8f, 0f);
                    bar.GetComponent<BoxCollider>().size = new Vector3(RoadWidth * 0.5f, 1f, 0.3f);
                    bar.tag = GameObjTag.TAG_DUCK_HANDRAIL;
                }
            }

            public void Rock(float x, float z, float y)
            {
                Box("Rock", new Vector3(x, y + 1.25f, z), new Vector3(2f, 2.5f, 2f), GameObjTag.TAG_ROCK);
            }

            // a coin of one mode's group, a little above the road
            public void Coin(string group, float z, float y)
            {
                Transform parent = m_Root.transform.Find(group);
                if (parent == null) parent = Child(m_Root, group).transform;
                GameObject coin = Child(parent.gameObject, "Coin");
                coin.transform.localPosition = new Vector3(0f, y + 1f, z);
                coin.tag = PlayerController.TAG_COIN;
            }

            public void Trigger(TutorialType type, float z, float y)
            {
                TutorialTrigger trigger = Add<TutorialTrigger>(m_Root, "Tutorial_" + type);
                trigger.transform.localPosition = new Vector3(0f, y, z);
                trigger.mType = type;
            }

            GameObject Box(string name, Vector3 center, Vector3 size, string tag)
            {
                GameObject go = Child(m_Root, name);
                go.transform.localPosition = center;
                go.AddComponent<BoxCollider>().size = size;
                go.tag = tag;
                return go;
            }
        }

        // ---- prefabs: the players of every skin, and the shadow ----

        /// <summary>Registers the player prefabs character/player/NAME (the names of the skin table) and
        /// character/UI/Shadow.</summary>
        public static void RegisterPrefabs()
        {
            for (int id = 1; id <= 4; id++)
            {
                int playerId = id;
                string objName = ClientTableDataManager.Instance.GetPlayerObjName(playerId, 1);
                Resources.RegisterPrefab("character/player/" + objName, () => Player(playerId, objName));
            }
            Resources.RegisterPrefab("character/UI/Shadow", () =>
            {
                GameObject shadow = new GameObject("Shadow");
                shadow.AddComponent<CharacterController>();
                return shadow;
            });
        }

        // the model paths that GameController textures, one a player
        static readonly string[] s_BodyPaths = { "f_Cute_girl_01/Cute_girl", "f_Bruno_new01/Bruno", "f_Robot_jiaose/Robot", "f_Panda_01/Panda" };

        // the player: its controller and scripts, the body, the ski model of the player table, and the probes
        // MoveHit and SkiHitTest cast their rays from
        static GameObject Player(int playerId, string objName)
        {
            GameObject player = new GameObject(objName);
            player.AddComponent<CharacterController>();
            GameObject body = Child(player, "body");
            Path(body, s_BodyPaths[playerId - 1]).AddComponent<SkinnedMeshRenderer>();
            Path(player, ClientTableDataManager.Instance.GetPlayerConfigInfoById(playerId).mSkiObjName).AddComponent<MeshRenderer>();

            MoveHit hit = player.AddComponent<MoveHit>();
            hit.mObjLeftHit = Probe(player, "HitLeft", new Vector3(0f, 1f, 0f), -90f, 0f);
            hit.mObjRightHit = Probe(player, "HitRight", new Vector3(0f, 1f, 0f), 90f, 0f);
            hit.mObjFrontHit = Probe(player, "HitFront", new Vector3(0f, 1.5f, 0f), 0f, 0f);
            hit.mObjDownHit = Probe(player, "HitDown", new Vector3(0f, 1.5f, 0f), 0f, 75f);
            SkiHitTest ski = player.AddComponent<SkiHitTest>();
            ski.mObjHitMiddle = Probe(player, "HitMiddle", new Vector3(0f, 1f, 0f), 0f, 90f);
            player.AddComponent<PlayerController>();
            return player;
        }

        // a probe: its forward axis is the ray's direction
        static GameObject Probe(GameObject player, string name, Vector3 position, float yaw, float pitch)
        {
            GameObject probe = Child(player, name);
            probe.transform.localPosition = position;
            probe.transform.localRotation = Quaternion.Euler(pitch, yaw, 0f);
            return probe;
        }

        // a button's label
        static void Label(GameObject button, string words)
        {
            Add<Text>(button, "Text").text = words;
        }
    }
}
