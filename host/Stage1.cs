// The stage1 scene: the title (Stage1Manager hosts it), the player and the first stage.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
    public static class Stage1
    {
        public static void Build()
        {
            var player = Parts.MakePlayer(-3, 0.2f);
            Parts.Managers(player);
            Parts.Add<EnemyManager>("EnemyManager", null);

            var canvas = Parts.Canvas();
            var options = Parts.Options(canvas.transform);
            Parts.GameMenu(canvas.transform, options);

            var titleCanvas = Parts.TitleCanvas(options);

            var stage = Parts.Add<Stage1Manager>("Stage1Manager", null);
            stage.mStageNo = 1;
            stage.CanvasTitle = titleCanvas;
            stage.Canvas = canvas;
            Parts.Obj("startPos", stage.transform, -3, 0.2f);
            Parts.Obj("StageStartPos", stage.transform, -3, 0.2f);
            stage.mStartFadeInPosObj = Parts.Obj("FadeInEnd", stage.transform, -2, 0.2f);
            stage.mStartActiveObject = new GameObject[0];

            var map = Parts.Obj("Map", null);
            Parts.Block("floor", map.transform, 10, -0.5f, 40, 1);
            stage.mChackPoints = new[] { Parts.CheckPoint(map.transform, 0, 0, 0.2f) };
        }
    }
}
