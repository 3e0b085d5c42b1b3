/*
 * Checks the three render queue modifiers. RenderQueueModifier writes a given queue plus offQueue
 * to the renderers below it. RenderQueueModifier1 and 2 follow a target's draw call or renderer on
 * Update and place themselves in front of it, behind it, or level with it. WithMaterial and
 * Follower build renderers with a known starting queue, so each change can be read as a number.
 */
using UnityEngine;
using Xunit;

public class RenderQueueTests
{
	/// <summary>
	/// Gives go a renderer with one Unlit material at the given queue as its shared material, so a
	/// per-renderer copy and the shared value can be told apart.
	/// </summary>
	static Renderer WithMaterial(GameObject go, int queue)
	{
		Renderer renderer = go.AddComponent<Renderer>();
		renderer.sharedMaterials = new[] { new Material(Shader.Find("Unlit")) { renderQueue = queue } };
		return renderer;
	}

	[Fact]
	public void SetQueueWritesOwnCopiesOrTheSharedMaterials()
	{
		var go = new GameObject("Effect");
		Renderer renderer = WithMaterial(Scene.Child(go, "particles"), 3000);
		RenderQueueModifier modifier = go.AddComponent<RenderQueueModifier>();
		modifier.offQueue = 2;
		modifier.SetQueue(3010);
		// 3010 plus offQueue 2 gives 3012, written to the renderer's own material copy while the
		// shared material stays at 3000.
		Assert.Equal((3012, 3000), (renderer.materials[0].renderQueue, renderer.sharedMaterial.renderQueue));

		modifier.sharedMaterial = true;
		// With sharedMaterial on, 3020+2=3022 is written to the shared material itself.
		modifier.SetQueue(3020);
		Assert.Equal(3022, renderer.sharedMaterial.renderQueue);
	}

	[Fact]
	public void ResetReReachesChildrenAddedLater()
	{
		var go = new GameObject("Effect");
		RenderQueueModifier modifier = go.AddComponent<RenderQueueModifier>();
		modifier.SetQueue(3010);
		Renderer later = WithMaterial(Scene.Child(go, "later"), 3000);
		modifier.SetQueue(3010);
		// A child added after the first SetQueue stays at 3000 on the next SetQueue, so renderers
		// are gathered once.
		Assert.Equal(3000, later.materials[0].renderQueue);
		// ResetRe gathers the renderers again, and the later child then gets 3010.
		modifier.ResetRe();
		Assert.Equal(3010, later.materials[0].renderQueue);
	}

	/// <summary>
	/// Builds a follower whose material starts at queue 2000 and sends Start before any Update.
	/// </summary>
	static T Follower<T>(out Renderer renderer) where T : MonoBehaviour
	{
		var go = new GameObject("Follower");
		renderer = WithMaterial(go, 2000);
		T modifier = go.AddComponent<T>();
		go.SendMessage("Start");
		return modifier;
	}

	[Fact]
	public void QueueFollowsTheTargetWidgetsDrawCall()
	{
		var label = new GameObject("Label");
		UILabel widget = label.AddComponent<UILabel>();
		RenderQueueModifier1 modifier = Follower<RenderQueueModifier1>(out Renderer renderer);
		modifier.target = label;
		GameObject go = modifier.gameObject;

		// No draw call yet: nothing changes.
		go.SendMessage("Update");
		Assert.Equal(2000, renderer.materials[0].renderQueue);

		widget.drawCall = new UIDrawCall { renderQueue = 3005 };
		go.SendMessage("Update");
		// The default type places the follower one above the draw call: 3005 becomes 3006; BACK
		// gives 3004, and Center matches 3100 exactly.
		Assert.Equal(3006, renderer.materials[0].renderQueue);
		modifier.type = RenderQueueModifier1.renderType.BACK;
		go.SendMessage("Update");
		Assert.Equal(3004, renderer.materials[0].renderQueue);
		widget.drawCall.renderQueue = 3100;
		modifier.type = RenderQueueModifier1.renderType.Center;
		go.SendMessage("Update");
		Assert.Equal(3100, renderer.materials[0].renderQueue);
	}

	[Fact]
	public void QueueFollowsATargetRenderersSharedMaterial()
	{
		var target = new GameObject("Model");
		WithMaterial(Scene.Child(target, "mesh"), 2450);
		RenderQueueModifier1 modifier = Follower<RenderQueueModifier1>(out Renderer renderer);
		modifier.target = target;
		modifier.sharedMaterial = true;
		modifier.gameObject.SendMessage("Update");
		// The target mesh's shared queue 2450 gives 2451 on the follower's shared material.
		Assert.Equal(2451, renderer.sharedMaterial.renderQueue);
	}

	[Fact]
	public void OffQueueMovesOnlyFront()
	{
		var label = new GameObject("Label");
		label.AddComponent<UILabel>().drawCall = new UIDrawCall { renderQueue = 3005 };
		RenderQueueModifier2 modifier = Follower<RenderQueueModifier2>(out Renderer renderer);
		modifier.target = label;
		GameObject go = modifier.gameObject;
		modifier.offQueue = 2;
		go.SendMessage("Update");
		// With offQueue 2, front is 3005+1+2=3008, while BACK ignores the offset and gives
		// 3005-1=3004.
		Assert.Equal(3008, renderer.materials[0].renderQueue);
		modifier.type = RenderQueueModifier2.renderType.BACK;
		go.SendMessage("Update");
		Assert.Equal(3004, renderer.materials[0].renderQueue);
	}
}
