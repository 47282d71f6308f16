// The ending scene: StageManagerEnding with the player standing at StageStartPos and the ending
// canvas whose staff roll, once over, lets any key fade back to stage1.
using UnityEngine;

namespace GameHost
{
    public static class Ending
    {
        public static void Build()
        {
            var player = Parts.MakePlayer(0, 0.2f);
            Parts.Managers(player);
            Parts.Block("floor", null, 0, -0.5f, 4, 1);

            var stage = Parts.Add<StageManagerEnding>("StageManagerEnding", null);
            Parts.Obj("StageStartPos", stage.transform, 0, 0.2f);
            stage.mStartActiveObject = new GameObject[0];
            stage.mCanvas = Parts.Ui("CanvasEnding", null);
            stage.mCanvas.GetComponent<RectTransform>().sizeDelta = new Vector2(1920, 1080);
            var roll = Parts.Ui("StaffRoll", stage.mCanvas.transform);
            Parts.Anim(roll, "StaffRoll");
            roll.AddComponent<StaffRoll>();
        }
    }
}
