// Stand-in for the Spine runtime and two of its example classes: not Spine, no animation data and
// no drawing. An AnimationState records the animation set on each track and those queued after it.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class TrackEntry
    {
        public string Animation;
        public bool Loop;
        public float Delay;
        public float TrackEnd = float.MaxValue;
    }

    public class AnimationState
    {
        /// <summary>Per track: the entry playing, then the entries queued after it.</summary>
        public readonly Dictionary<int, List<TrackEntry>> Tracks = new Dictionary<int, List<TrackEntry>>();

        public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
        {
            Tracks[trackIndex] = new List<TrackEntry>();
            return AddAnimation(trackIndex, animationName, loop, 0f);
        }

        public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
        {
            var entry = new TrackEntry { Animation = animationName, Loop = loop, Delay = delay };
            if (!Tracks.ContainsKey(trackIndex)) Tracks[trackIndex] = new List<TrackEntry>();
            Tracks[trackIndex].Add(entry);
            return entry;
        }
    }
}

namespace Spine.Unity
{
    public class SkeletonAnimation : MonoBehaviour
    {
        public AnimationState state;
        public float timeScale = 1f;
        public AnimationState AnimationState => state;

        void Awake() => state = new AnimationState();
    }
}

namespace Spine.Unity.Examples
{
    public class SpineGauge : MonoBehaviour
    {
        public float fillPercent = 1f;
    }

    /// <summary>Moves its object sideways, keeps its facing, and counts shots and jumps.</summary>
    public class SpineboyBeginnerModel : MonoBehaviour
    {
        public float moveSpeed = 5f;
        public bool facingLeft;
        public int shots, jumps;

        public void TryMove(float speed)
        {
            if (speed != 0f) facingLeft = speed < 0f;
            transform.Translate(new Vector3(speed * moveSpeed * Time.deltaTime, 0f, 0f));
        }

        public void TryShoot() => shots++;
        public void TryJump() => jumps++;
    }
}
