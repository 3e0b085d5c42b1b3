// Stand-in for the Spine runtime for Unity (Spine, Spine.Unity): a skeleton animation made from its
// data asset's skeleton JSON, whose animation state keeps the animations queued on each track and
// its time scale. Nothing is drawn: the renderer only gets the atlas materials.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Spine
{
	public class Skeleton
	{
		internal readonly string[] animations;

		internal Skeleton(string json)
		{
			JsonElement root = JsonDocument.Parse(json).RootElement;
			animations = root.TryGetProperty("animations", out JsonElement list) ? list.EnumerateObject().Select(a => a.Name).ToArray() : new string[0];
		}

		public void SetSlotsToSetupPose() { }

		public void SetBonesToSetupPose() { }
	}

	public class TrackEntry
	{
		public string Animation;

		public bool Loop;
	}

	public class AnimationState
	{
		readonly Skeleton skeleton;

		readonly Dictionary<int, List<TrackEntry>> tracks = new Dictionary<int, List<TrackEntry>>();

		public float TimeScale = 1f;

		internal AnimationState(Skeleton skeleton)
		{
			this.skeleton = skeleton;
		}

		public void ClearTrack(int trackIndex) => tracks.Remove(trackIndex);

		/// <summary>Queues the animation after the track's last one; an unknown name throws.</summary>
		public TrackEntry AddAnimation(int trackIndex, string animationName, bool loop, float delay)
		{
			if (!skeleton.animations.Contains(animationName))
			{
				throw new ArgumentException("Animation not found: " + animationName);
			}
			var entry = new TrackEntry { Animation = animationName, Loop = loop };
			if (!tracks.ContainsKey(trackIndex))
			{
				tracks[trackIndex] = new List<TrackEntry>();
			}
			tracks[trackIndex].Add(entry);
			return entry;
		}

		/// <summary>The entry playing on the track, the first one queued; null when empty.</summary>
		public TrackEntry GetCurrent(int trackIndex) => tracks.TryGetValue(trackIndex, out List<TrackEntry> list) ? list[0] : null;
	}
}

namespace Spine.Unity
{
	public class AtlasAsset : ScriptableObject
	{
		public TextAsset atlasFile;

		public Material[] materials;
	}

	public class SkeletonDataAsset : ScriptableObject
	{
		public AtlasAsset[] atlasAssets;

		public TextAsset skeletonJSON;

		public string[] fromAnimation, toAnimation;

		public float[] duration;

		public float scale, defaultMix;
	}

	public class SkeletonAnimation : MonoBehaviour
	{
		public SkeletonDataAsset skeletonDataAsset;

		public Skeleton skeleton;

		public Spine.AnimationState state;

		/// <summary>Makes the skeleton and state from the data asset and gives the renderer the atlas materials.</summary>
		public void Initialize(bool overwrite)
		{
			if (skeleton != null && !overwrite)
			{
				return;
			}
			skeleton = new Skeleton(skeletonDataAsset.skeletonJSON.text);
			state = new Spine.AnimationState(skeleton);
			Renderer renderer = GetComponent<Renderer>() ?? gameObject.AddComponent<Renderer>();
			renderer.sharedMaterials = skeletonDataAsset.atlasAssets.SelectMany(a => a.materials).ToArray();
		}
	}
}
