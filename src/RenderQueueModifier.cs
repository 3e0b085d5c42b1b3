/*
 * Applies one render queue value, the stored queue plus offQueue, to each non-null material of the
 * Renderers under this object. SetQueue skips the work when the queue is unchanged and reuses the
 * Renderers cached in Awake. ResetRe collects the Renderers again and reapplies the stored value.
 */
using UnityEngine;

public class RenderQueueModifier : MonoBehaviour {
	/// <summary>
	/// When true, the shared material assets are changed, which affects every renderer using them;
	/// when false, each renderer's own material instances are changed.
	/// </summary>
	public bool sharedMaterial; // true : 使用 sharedMaterial , false 使用 materials
	public UIPanel targetPanel;
	public UIWidget targetGameObject;
	public int lasetQueue;
	public int offQueue;
	private Renderer[] myRenderers;

	public void AddToPanel() {
		if (targetPanel != null) {
			
		}
	}

	public void RemovePanel() {
		
	}

	public void SetQueue (int queue) {
		// Example: with lasetQueue 3000 and offQueue 2, every material ends up at queue 3002.
		if (lasetQueue == queue) {
			return;
		}
		lasetQueue = queue;

		if (myRenderers == null) {
			myRenderers = GetComponentsInChildren <Renderer> ();

		}
		if (myRenderers != null) {
			if (sharedMaterial) {
				foreach (var item in myRenderers) {
					if (item != null && item.sharedMaterials != null) {
						foreach (var m in item.sharedMaterials) {
							if (m != null) {
								m.renderQueue = lasetQueue + offQueue;
							}
						}
					}
				}
			} else {
				foreach (var item in myRenderers) {
					foreach (var m in item.materials) {
						if (m != null) {
							m.renderQueue = lasetQueue + offQueue;
						}
					}
				}
			}
		}
	}

	public void ResetRe () {
		// No change check here, so the value is written again even if it is unchanged.
		myRenderers = GetComponentsInChildren <Renderer> ();
		if (sharedMaterial) {
			foreach (var item in myRenderers) {
				foreach (var m in item.sharedMaterials) {
					if (m != null) {
						m.renderQueue = lasetQueue + offQueue;
					}
				}
			}
		} else {
			foreach (var item in myRenderers) {
				foreach (var m in item.materials) {
					if (m != null) {
						m.renderQueue = lasetQueue + offQueue;
					}
				}
			}
		}
	}

	void Awake () {
		myRenderers = GetComponentsInChildren <Renderer> ();
	}

	void OnDisable () {
		RemovePanel ();
	}
}
