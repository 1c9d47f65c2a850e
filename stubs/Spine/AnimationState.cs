// Stands in for the Spine runtime's skeleton and animation state: keeps each track's time and
// raises Complete when an animation's duration is reached (once, or on every loop); poses nothing.
using System;
using System.Collections.Generic;

namespace Spine
{
    public class Skeleton
    {
        public SkeletonData Data { get; }
        public Skin Skin { get; private set; }
        public float X { get; set; }
        public float Y { get; set; }
        public bool FlipX { get; set; }

        public Skeleton(SkeletonData data) { Data = data ?? throw new ArgumentNullException(nameof(data)); }
        public void SetSkin(Skin skin) { Skin = skin; }
        /// <summary>
        /// Does nothing here, so bone world positions are never computed; in the Spine runtime
        /// UpdateWorldTransform works out each bone's world transform from its local values and its
        /// parent's.
        /// </summary>
        public void UpdateWorldTransform() { }
    }

    public class AnimationStateData
    {
        public SkeletonData SkeletonData { get; }
        public AnimationStateData(SkeletonData skeletonData) { SkeletonData = skeletonData ?? throw new ArgumentNullException(nameof(skeletonData)); }
    }

    public class TrackEntry
    {
        public int trackIndex;
        public Animation Animation { get; internal set; }
        public bool Loop { get; internal set; }
        public float TrackTime { get; internal set; }
        internal int completions;
        public bool IsComplete => TrackTime >= Animation.Duration;
    }

    public delegate void TrackEntryDelegate(TrackEntry trackEntry);

    public class AnimationState
    {
        public AnimationStateData Data { get; }
        public event TrackEntryDelegate Complete;
        readonly List<TrackEntry> tracks = new List<TrackEntry>();

        public AnimationState(AnimationStateData data) { Data = data ?? throw new ArgumentNullException(nameof(data)); }

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Animation animation = Data.SkeletonData.FindAnimation(animationName)
                ?? throw new ArgumentException("Animation not found: " + animationName, nameof(animationName));
            return SetAnimation(trackIndex, animation, loop);
        }

        public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
        {
            if (animation == null) throw new ArgumentNullException(nameof(animation));
            if (trackIndex < 0) throw new ArgumentOutOfRangeException(nameof(trackIndex));
            while (tracks.Count <= trackIndex) tracks.Add(null);
            var entry = new TrackEntry { trackIndex = trackIndex, Animation = animation, Loop = loop };
            tracks[trackIndex] = entry;
            return entry;
        }

        public TrackEntry GetCurrent(int trackIndex) => trackIndex >= 0 && trackIndex < tracks.Count ? tracks[trackIndex] : null;

        public void ClearTracks() { tracks.Clear(); }

        // Handlers may set or clear tracks; entries added during this call start on the next one.
        public void Update(float delta)
        {
            foreach (TrackEntry entry in tracks.ToArray())
            {
                if (entry == null || GetCurrent(entry.trackIndex) != entry) continue;
                entry.TrackTime += delta;
                float duration = entry.Animation.Duration;
                int done = !entry.IsComplete ? 0
                    : !entry.Loop ? 1
                    : duration > 0 ? (int)Math.Min(entry.TrackTime / duration, int.MaxValue)
                    : entry.completions + 1;   // a zero-length loop ends on every update
                if (done > entry.completions)
                {
                    entry.completions = done;
                    Complete?.Invoke(entry);
                }
            }
        }

        /// <summary>
        /// Applies nothing and raises no events here, while Update raises Complete itself; in the
        /// Spine runtime Apply poses the skeleton's bones, and queued events such as Complete are
        /// raised during Apply.
        /// </summary>
        public void Apply(Skeleton skeleton) { }
    }
}
