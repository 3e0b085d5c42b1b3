using UnityEngine;

/// <summary>
/// Sets the active state of the specified target object when this object is clicked.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Activate")]
public class UIButtonActivate : MonoBehaviour
{
	/// <summary>
	/// Target object whose active state is set on click.
	/// </summary>

	public GameObject target;

	/// <summary>
	/// Active state given to the target when this object is clicked.
	/// </summary>

	public bool state = true;

	/// <summary>
	/// NGUI sends OnClick when this object is clicked. A null target does nothing.
	/// </summary>
	void OnClick ()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}
