/*
 * Does the same per-frame render queue tracking as RenderQueueModifier1, with one difference:
 * FRONT places the materials offQueue steps further in front of the target. The queue is read from
 * the target's widget draw call or a Renderer's shared material, then written to this object's
 * materials only when it differs from _lastQueue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderQueueModifier2 : MonoBehaviour
{
	public enum renderType {
		FRONT,
		BACK,
		Center
	}
	public GameObject target;
	public renderType type;
	public bool sharedMaterial;
	
	private Renderer[] _renderers;
	public int _lastQueue;
	
	public int offQueue;
	
	void Start() {
		_renderers = GetComponentsInChildren<Renderer>();
	}
	
	void Update() {
		if (target == null) {
			return;
		}
		
		UIWidget widget = target.GetComponent<UIWidget>();
		
		int queue = 0;
		if (widget != null) {
			if (widget.drawCall == null) {
				return;
			}
			queue = widget.drawCall.renderQueue;
		} else {
			Renderer renderer = target.GetComponentInChildren<Renderer>();
			if (renderer == null) {
				return;
			}
			
			Material material = renderer.sharedMaterial;
			if (material == null) {
				return;
			}
			queue = material.renderQueue;
		}
		
		if (type != renderType.Center) {
			// Example: a target queue of 3000 with offQueue 5 gives 3006 for FRONT, while BACK
			// gives 2999 whatever offQueue is.
			queue += (type == renderType.FRONT ? 1 + offQueue : -1);
		}
		
		
		if (_lastQueue != queue) {
			_lastQueue = queue;
			
			if (_renderers != null && _renderers.Length > 0) {
				for (var i = 0; i < _renderers.Length; ++i) {
					var render = _renderers[i];
					if (render != null) {
						// sharedMaterials changes materials shared with other renderers, while
						// materials works on this renderer's own instances.
						Material[] materials = sharedMaterial ? render.sharedMaterials : render.materials;
						if (render != null && materials != null && materials.Length > 0) {
							foreach (var m in materials) {
								if (m != null) {
									m.renderQueue = _lastQueue;
								}
							}
						}
					}
				}
			}
		}
	}
}
