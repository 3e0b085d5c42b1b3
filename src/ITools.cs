using UnityEngine;

public class ITools
{
	/// <summary>
	/// Releases the asset, so the next load gives a new one.
	/// </summary>
	public static void UnloadAsset(Object asset)
	{
		Resources.UnloadAsset(asset);
	}
}
