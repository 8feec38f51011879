// Stand-in for spine-unity's SkeletonAnimation and Spine.AnimationState: records the animations set or queued
// on each track; nothing is played or drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class AnimationState
    {
        // Animation names per track: the one set, then the ones queued after it.
        public Dictionary<int, List<string>> tracks = new Dictionary<int, List<string>>();

        public void SetAnimation(int trackIndex, string animationName, bool loop)
        {
            tracks[trackIndex] = new List<string> { animationName };
        }

        public void AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            List<string> list;
            if (!tracks.TryGetValue(trackIndex, out list)) tracks[trackIndex] = list = new List<string>();
            list.Add(animationName);
        }
    }
}

public class SkeletonAnimation : MonoBehaviour
{
    public Spine.AnimationState state = new Spine.AnimationState();
}
