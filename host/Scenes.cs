// The scene builders: each creates only the objects, children, tags, layers, components and
// inspector values that the code of that scene looks up or reads; the art is blank.
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GameHost
{
    public static class Scenes
    {
        public static void Register()
        {
            Prefabs.Register();
            BossPrefabs.Register();
            SceneManager.RegisterScene("stage1", Stage1.Build);
            SceneManager.RegisterScene("stage2", Stage2.Build);
            SceneManager.RegisterScene("stage3", Stage3.Build);
            SceneManager.RegisterScene("stage4", Stage4.Build);
            SceneManager.RegisterScene("ending", Ending.Build);
            SceneManager.RegisterScene("title", TitleScene.Build);
        }
    }
}
