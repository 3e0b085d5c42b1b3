using Spine.Unity;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loading animation widget. Init must run before ShowSpine or Close, since both use the found
/// children.
/// </summary>
public class SharkWidget : MonoBehaviour
{
	private SkeletonAnimation _spine;

	private GameObject _tex;

	private float _showTime = 3f;

	public void Init()
	{
		this._spine = base.gameObject.transform.Find("spine").gameObject.GetComponent<SkeletonAnimation>();
		this._tex = base.gameObject.transform.Find("LabelMsg").gameObject;
	}

	public void ShowSpine()
	{
		string text = "0loading";
		List<string> list = new List<string>();
		list.Add(text);
		// The single name "0loading" is used for the atlas, the skeleton json and the one texture.
		SkeletonDataAsset skeletonDataAssetPre = SharkWidget.GetSkeletonDataAssetPre(text, text, list);
		if (skeletonDataAssetPre != null)
		{
			this._spine.skeletonDataAsset = skeletonDataAssetPre;
			this._spine.Initialize(true);
			this._spine.skeleton.SetSlotsToSetupPose();
			this._spine.skeleton.SetBonesToSetupPose();
			this._spine.state.ClearTrack(0);
			// With _showTime at 3 this gives TimeScale 1.88 / 3 ≈ 0.627. Changing _showTime
			// changes playback speed.
			float num = 1.88f / this._showTime;
			this._spine.state.TimeScale = num;
			RenderQueueModifier1 renderQueueModifier = this._spine.gameObject.GetComponent<RenderQueueModifier1>();
			if (renderQueueModifier == null)
			{
				renderQueueModifier = this._spine.gameObject.AddComponent<RenderQueueModifier1>();
			}
			// Target and type are set on every call, so a component left over from an earlier call
			// is pointed at this label again.
			renderQueueModifier.target = this._tex.gameObject;
			renderQueueModifier.type = RenderQueueModifier1.renderType.BACK;
			// Queued once with no loop, after track 0 was cleared above.
			this._spine.state.AddAnimation(0, "animation", false, 0f);
		}
	}

	public void Close()
	{
		// Only the main texture of each material is released. Materials without a texture are
		// skipped.
		UnityEngine.Renderer component = this._spine.GetComponent<Renderer>();
		if (component != null && component.materials != null && component.materials.Length > 0)
		{
			for (int i = 0; i < component.materials.Length; i++)
			{
				Texture mainTexture = component.materials[i].mainTexture;
				if (mainTexture != null)
				{
					ITools.UnloadAsset(mainTexture);
				}
			}
		}
	}

	/// <summary>
	/// Builds a SkeletonDataAsset at runtime from Resources under "PreGame/":
	/// "&lt;atlas_txt&gt;.atlas", "&lt;json&gt;", and one texture per entry. Returns null as soon
	/// as any of them is missing.
	/// </summary>
	public static SkeletonDataAsset GetSkeletonDataAssetPre(string atlas_txt, string json, List<string> textures)
	{
		string[] array = new string[textures.Count];
		for (int i = 0; i < textures.Count; i++)
		{
			array[i] = "PreGame/" + textures[i];
		}
		string path = "PreGame/" + json;
		string path2 = "PreGame/" + atlas_txt + ".atlas";
		AtlasAsset atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
		SkeletonDataAsset skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
		skeletonDataAsset.fromAnimation = new string[0];
		skeletonDataAsset.toAnimation = new string[0];
		skeletonDataAsset.duration = new float[0];
		skeletonDataAsset.scale = 1f;
		skeletonDataAsset.defaultMix = 0.2f;
		skeletonDataAsset.name = json + "_SkeletonData";
		atlasAsset.atlasFile = Resources.Load<TextAsset>(path2);
		if (atlasAsset.atlasFile == null)
		{
			return null;
		}
		Material[] array2 = new Material[textures.Count];
		for (int j = 0; j < textures.Count; j++)
		{
			array2[j] = new Material(Shader.Find("Spine/Special/SkeletonGhost"));
			Texture mainTexture = Resources.Load<Texture>(array[j]);
			if (mainTexture == null)
			{
				return null;
			}
			array2[j].mainTexture = mainTexture;
		}
		atlasAsset.materials = array2;
		skeletonDataAsset.atlasAssets = new AtlasAsset[]
		{
			atlasAsset
		};
		skeletonDataAsset.skeletonJSON = Resources.Load<TextAsset>(path);
		if (skeletonDataAsset.skeletonJSON == null)
		{
			return null;
		}
		return skeletonDataAsset;
	}
}
