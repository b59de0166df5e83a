// The menu-and-map scene ("Room"), built as the scene file would: GameController, the menu under UI_Controller,
// and (RunScene) what a run on a map needs.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class RoomScene
    {
        public static void Register()
        {
            SceneManager.RegisterScene(LevelManager.Instance.GetLevelName(Level.Room), Build);
        }

        static void Build()
        {
            new GameObject("Room");
        }
    }
}
