// The title scene (st2End leads here): titleManager with the Title menu and its save-slot,
// language and option screens, the player standing at "startPos" out of control, and the fade.
using UnityEngine;

namespace GameHost
{
    public static class TitleScene
    {
        public static void Build()
        {
            var player = Parts.MakePlayer(0, 0.2f);
            Parts.Managers(player);
            Parts.Block("floor", null, 0, -0.5f, 4, 1);
            Parts.Obj("startPos", null, 0, 0.2f);
            // SaveManager names the slots through the scene's stage manager.
            Parts.Add<stageManagerBase>("StageManager", null).mStartActiveObject = new GameObject[0];

            var canvas = Parts.Ui("Canvas", null);
            var options = Parts.Options(canvas.transform);
            Parts.TitleCanvas(options);
            Parts.Add<titleManager>("titleManager", null);
        }
    }
}
