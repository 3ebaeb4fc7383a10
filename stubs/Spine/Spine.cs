// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton components whose animation state
// records what was set on each track, and a skeleton that records its skin and attachments.
// Nothing is drawn.
using System.Collections.Generic;

namespace Spine
{
    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
    }

    public class AnimationState
    {
        /// <summary>The entry set last on each track.</summary>
        public readonly Dictionary<int, TrackEntry> Tracks = new Dictionary<int, TrackEntry>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
            => Tracks[trackIndex] = new TrackEntry { Animation = animationName, Loop = loop };
    }

    public class Skeleton
    {
        public string Skin { get; private set; }
        /// <summary>The attachment set on each slot.</summary>
        public readonly Dictionary<string, string> Attachments = new Dictionary<string, string>();
        public void SetSkin(string skinName) => Skin = skinName;
        public void SetSlotsToSetupPose() { }
        public void SetAttachment(string slotName, string attachmentName) => Attachments[slotName] = attachmentName;
    }
}

namespace Spine.Unity
{
    public class SkeletonGraphic : UnityEngine.UI.MaskableGraphic
    {
        public AnimationState AnimationState { get; } = new AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton();
    }

    public class SkeletonAnimation : UnityEngine.Behaviour
    {
        public AnimationState AnimationState { get; } = new AnimationState();
        public Skeleton Skeleton { get; } = new Skeleton();
    }
}
