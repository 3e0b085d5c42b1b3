/*
 * Each frame, in the editor as well, keeps the materials of the Renderers under this object one
 * render queue step in front of, behind, or level with a target. The target's queue comes from its
 * UIWidget's draw call or, without a widget, from the shared material of a Renderer on the target
 * or its children. Update returns early when neither source is available. Materials are rewritten
 * only when the computed queue differs from _lastQueue.
 */
using UnityEngine;

[ExecuteInEditMode]
public class RenderQueueModifier1 : MonoBehaviour {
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
	
	void Start() {
		// Renderers are collected once here, so Renderers added later are not updated.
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
			// Example: a target queue of 3000 gives 3001 for FRONT and 2999 for BACK.
			queue += (type == renderType.FRONT ? 1 : -1);
		}
		
		
		
		if (_lastQueue != queue) {
			_lastQueue = queue;
			
			if (_renderers != null && _renderers.Length > 0) {
				for (var i = 0; i < _renderers.Length; ++i) {
					var render = _renderers[i];
					if (render != null) {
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
