// Stand-in for the Spine animation runtime: no skeleton data is ever loaded, so a SkeletonAnimation has no state or Skeleton.
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	/// <summary>
	/// Spine animation types that only hold track settings: unlike the Spine runtime, SetAnimation
	/// ignores the animation name and never fails, and SetColor does nothing.
	/// </summary>
	public class TrackEntry
	{
		public bool loop;
		public float Time { get; set; }
		public float EndTime { get; set; }
		public float TimeScale { get; set; } = 1f;
	}

	public class AnimationState
	{
		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			return tracks.TryGetValue(trackIndex, out entry) ? entry : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			return tracks[trackIndex] = new TrackEntry { loop = loop };
		}
	}

	public class Bone
	{
		public string Name { get; set; }
		public float Y { get; set; }
	}

	public class Skeleton
	{
		public readonly List<Bone> bones = new List<Bone>();

		public Bone FindBone(string boneName)
		{
			return bones.Find(b => b.Name == boneName);
		}

		public void SetColor(Color c)
		{
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		[System.NonSerialized] public AnimationState state;

		public Skeleton Skeleton { get; private set; }
	}
}
