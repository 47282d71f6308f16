/*
 * A Timeline clip and behaviour pair that carries a camera target Transform and an add or remove
 * action into a playable graph. The clip's CreatePlayable clones the template behaviour, copies
 * the TimelineClip reference into it and resolves the exposed Transform through the graph's
 * resolver. When the graph starts, the behaviour renames its clip to match the action.
 * ClipReference must be set on the clip before the graph is built, because OnGraphStart and
 * ClipStartTime dereference it.
 */
using System;
using UnityEngine;
using UnityEngine.Timeline;
using UnityEngine.Playables;

using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;

[Serializable]
public class PC2DAddOrRemoveCameraTargetBehaviour : PlayableBehaviour
{
    public Transform cameraTarget;
    public PC2DAddOrRemoveCameraTarget action;

    public TimelineClip ClipReference
    {
        get;
        set;
    }
    public float ClipStartTime
    {
        get { return (float)ClipReference.start; }
    }

    public override void OnGraphStart(Playable playable)
    {
        // Any action other than AddTarget is labelled as a removal.
        ClipReference.displayName = action == PC2DAddOrRemoveCameraTarget.AddTarget
            ? "Add Camera Target" : "Remove Camera Target";
        base.OnGraphStart(playable);
    }
}

[Serializable]
public class PC2DAddOrRemoveCameraTargetClip :
    PlayableAsset, ITimelineClipAsset
{
    public PC2DAddOrRemoveCameraTargetBehaviour template = new PC2DAddOrRemoveCameraTargetBehaviour();

    public ExposedReference<Transform> cameraTarget;

    public TimelineClip ClipReference
    {
        get;
        set;
    }
    public ClipCaps clipCaps
    {
        // ClipCaps.None gives these clips no blending, looping, speed or extrapolation options.
        get { return ClipCaps.None; }
    }

    public override Playable CreatePlayable(
        PlayableGraph graph, GameObject owner)
    {
        // Create clones the template into a new behaviour, so the per-clip values below are set on
        // the clone and not on the shared template.
        var playable = ScriptPlayable<PC2DAddOrRemoveCameraTargetBehaviour>.
            Create(graph, template);

        var clone = playable.GetBehaviour();
        clone.ClipReference = ClipReference;
        // An exposed reference holds a scene binding that the asset cannot serialize, so it must
        // be resolved against the graph here.
        clone.cameraTarget = cameraTarget.Resolve(
                graph.GetResolver());
        return playable;
    }
}
