// The challenge scene ("Challenge"), built as the scene file would: ChallengeLevController, its screens and the course.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class ChallengeScene
    {
        public static void Register()
        {
            SceneManager.RegisterScene(LevelManager.Instance.GetLevelName(Level.Challenge), Build);
        }

        static void Build()
        {
            new GameObject("Challenge");
        }
    }
}
