/*
 * Plays a one-off "loading" Spine animation on a child object, using skeleton data built at
 * runtime from atlas text, texture and JSON files under Resources/PreGame. Init must run first to
 * find the "spine" and "LabelMsg" children; ShowSpine then builds the data through
 * GetSkeletonDataAssetPre. If any file is missing, that builder returns null and ShowSpine leaves
 * the widget unchanged. Close unloads the textures on the spine renderer's materials through
 * ITools.
 */
using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

public class SharkWidget : MonoBehaviour
{
	private SkeletonAnimation _spine;

	private GameObject _tex;

	/// <summary>
	/// Target real-time length of the animation, in seconds; it sets the playback speed in
	/// ShowSpine.
	/// </summary>
	private float _showTime = 3f;

	public void Init()
	{
		// Transform.Find returns null for a missing child, so if "spine" or "LabelMsg" is absent
		// this line throws.
		this._spine = base.gameObject.transform.Find("spine").gameObject.GetComponent<SkeletonAnimation>();
		this._tex = base.gameObject.transform.Find("LabelMsg").gameObject;
	}

	public void ShowSpine()
	{
		// One name serves as the atlas, the JSON and the only texture, so all three files must
		// share it under PreGame.
		string loadingName = "0loading";
		List<string> textures = new List<string>();
		textures.Add(loadingName);
		SkeletonDataAsset skeletonDataAssetPre = SharkWidget.GetSkeletonDataAssetPre(loadingName, loadingName, textures);
		if (skeletonDataAssetPre != null)
		{
			this._spine.skeletonDataAsset = skeletonDataAssetPre;
			// Rebuilds the skeleton from the new data. Resetting slots, bones and track 0 clears
			// any earlier playback before the animation is queued.
			this._spine.Initialize(true);
			this._spine.skeleton.SetSlotsToSetupPose();
			this._spine.skeleton.SetBonesToSetupPose();
			this._spine.state.ClearTrack(0);
			// Speeds playback so that 1.88 seconds of animation time take `_showTime` real
			// seconds: 1.88 / 3 ≈ 0.627.
			this._spine.state.TimeScale = 1.88f / this._showTime;
			RenderQueueModifier1 renderQueueModifier = this._spine.gameObject.GetComponent<RenderQueueModifier1>();
			// Reuses an existing modifier, so calling ShowSpine again does not stack components.
			if (renderQueueModifier == null)
			{
				renderQueueModifier = this._spine.gameObject.AddComponent<RenderQueueModifier1>();
			}
			renderQueueModifier.target = this._tex.gameObject;
			renderQueueModifier.type = RenderQueueModifier1.renderType.BACK;
			// On the cleared track, a delay of 0 starts the animation at once, and `false` makes
			// it play only once.
			this._spine.state.AddAnimation(0, "animation", false, 0f);
		}
	}

	public void Close()
	{
		UnityEngine.Renderer renderer = this._spine.GetComponent<Renderer>();
		if (renderer != null && renderer.materials != null && renderer.materials.Length > 0)
		{
			for (int i = 0; i < renderer.materials.Length; i++)
			{
				Texture mainTexture = renderer.materials[i].mainTexture;
				if (mainTexture != null)
				{
					ITools.UnloadAsset(mainTexture);
				}
			}
		}
	}

	/// <summary>
	/// Builds the atlas and skeleton assets in memory from Resources files and returns null as soon
	/// as the atlas text, any texture or the JSON is missing. Material j gets texture j, so
	/// material order follows the `textures` list. The empty mix arrays set no per-pair mixes,
	/// leaving defaultMix 0.2 for every transition.
	/// </summary>
	public static SkeletonDataAsset GetSkeletonDataAssetPre(string atlas_txt, string json, List<string> textures)
	{
		string[] texturePaths = new string[textures.Count];
		for (int i = 0; i < textures.Count; i++)
		{
			texturePaths[i] = "PreGame/" + textures[i];
		}
		string jsonPath = "PreGame/" + json;
		string atlasPath = "PreGame/" + atlas_txt + ".atlas";
		AtlasAsset atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
		SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		skeletonDataAsset.fromAnimation = new string[0];
		skeletonDataAsset.toAnimation = new string[0];
		skeletonDataAsset.duration = new float[0];
		skeletonDataAsset.scale = 1f;
		skeletonDataAsset.defaultMix = 0.2f;
		skeletonDataAsset.name = json + "_SkeletonData";
		atlasAsset.atlasFile = Resources.Load<TextAsset>(atlasPath);
		if (atlasAsset.atlasFile == null)
		{
			return null;
		}
		Material[] materials = new Material[textures.Count];
		for (int j = 0; j < textures.Count; j++)
		{
			materials[j] = new Material(Shader.Find("Spine/Special/SkeletonGhost"));
			Texture mainTexture = Resources.Load<Texture>(texturePaths[j]);
			if (mainTexture == null)
			{
				return null;
			}
			materials[j].mainTexture = mainTexture;
		}
		atlasAsset.materials = materials;
		skeletonDataAsset.atlasAssets = new AtlasAsset[]
		{
			atlasAsset
		};
		skeletonDataAsset.skeletonJSON = Resources.Load<TextAsset>(jsonPath);
		if (skeletonDataAsset.skeletonJSON == null)
		{
			return null;
		}
		return skeletonDataAsset;
	}
}
