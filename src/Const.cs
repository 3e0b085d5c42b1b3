using UnityEngine;

public class Const
{
	/// <summary>
	/// Where downloaded bundles are kept; a copy here wins over the one shipped in StreamingAssets.
	/// </summary>
	public static string ResourceFolder
	{
		get { return Application.persistentDataPath; }
	}

	/// <summary>
	/// Ends with "/", since ResourceLoad joins it to ResData without a separator.
	/// </summary>
	public static string StreamingResourceFolder
	{
		get { return Application.streamingAssetsPath + "/"; }
	}

	/// <summary>
	/// The folder of the bundles and of the manifest bundle Res.data.
	/// </summary>
	public const string ResData = "Res";
}
