/// <summary>
/// Loads assets either through Resources.Load or, when CheckVersion says bundles are in use, from
/// asset bundles listed in a manifest that InitRes must read first, because the loaders use
/// `manifest` and would fail while it is null. A path becomes a bundle key by lower-casing it and
/// appending ".data", and GetTargetAssetBundles resolves that key into loaded bundles with
/// dependencies first. LoadBundle reads each bundle file, preferring the downloaded folder over the
/// streaming one. After the asset is taken out, every bundle not held in UIAssetbundles is unloaded
/// without destroying its loaded objects. Loaded assets are cached in `objs` and returned directly
/// on later calls.
/// </summary>
public class ResourceLoad
{
	/// <summary>
	/// Loaded once and kept, so repeated calls to GetAllAssetBundleInfo reuse it instead of opening
	/// the file again.
	/// </summary>
	private static UnityEngine.AssetBundle manifestBundle = null;

	private static UnityEngine.AssetBundleManifest manifest = null;

	/// <summary>
	/// Bundle names copied from the manifest; GetTargetAssetBundles returns null for any name that
	/// is not in this list.
	/// </summary>
	private static System.Collections.Generic.List<string> allBundle = new System.Collections.Generic.List<string>();

	/// <summary>
	/// Bundles matched by IsUI, keyed by bundle name. They stay loaded and are shared between
	/// loads, which is why every unload loop skips bundles found here.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, UnityEngine.AssetBundle> UIAssetbundles = new System.Collections.Generic.Dictionary<string, UnityEngine.AssetBundle>();

	/// <summary>
	/// Keyed by bundle key, or by bundle key plus "_texture" for Spine textures, or by the manifest
	/// bundle name for atlases. Entries are never removed here.
	/// </summary>
	private static System.Collections.Generic.Dictionary<string, UnityEngine.Object> objs = new System.Collections.Generic.Dictionary<string, UnityEngine.Object>();

	public ResourceLoad()
	{
	}

	/// <summary>
	/// With bundles disabled there is nothing to read, because every loader then goes straight to
	/// Resources.
	/// </summary>
	public static void InitRes()
	{
		if (CheckVersion.Instance.UseBundle)
		{
			GetAllAssetBundleInfo();
		}
	}

	public static UnityEngine.Object LoadResource(string path)
	{
		if (!CheckVersion.Instance.UseBundle)
		{
			return UnityEngine.Resources.Load(path);
		}
		// Example: "UI/Panel" gives the key "ui/panel.data", which must equal a manifest bundle
		// name for the load to succeed.
		string key = path.ToLower() + ".data";
		if (ResourceLoad.objs.ContainsKey(key))
		{
			return ResourceLoad.objs[key];
		}
		System.Collections.Generic.List<UnityEngine.AssetBundle> targetAssetBundles = ResourceLoad.GetTargetAssetBundles(key);
		if (targetAssetBundles != null && targetAssetBundles.Count > 0)
		{
			// The dependency list is ordered with the requested bundle last. FindLast returns it
			// even when a dependency's name also contains the key.
			UnityEngine.AssetBundle bundle = System.Array.FindLast<UnityEngine.AssetBundle>(targetAssetBundles.ToArray(), (UnityEngine.AssetBundle b) => b.name.Contains(key));
			string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(path);
			// The asset name is the last path segment in its original case, e.g. "Panel" for
			// "UI/Panel".
			UnityEngine.Object asset = bundle.LoadAsset<UnityEngine.Object>(fileNameWithoutExtension);
			if (!ResourceLoad.objs.ContainsKey(key) && asset != null)
			{
				ResourceLoad.objs.Add(key, asset);
			}
			// Unload(false) releases the bundle's file data but keeps the loaded asset alive, so
			// the cached object stays usable. Shared UI bundles are skipped because LoadBundle
			// hands the same instance out again.
			for (int i = 0; i < targetAssetBundles.Count; i++)
			{
				if (!ResourceLoad.UIAssetbundles.ContainsValue(targetAssetBundles[i]))
				{
					targetAssetBundles[i].Unload(false);
				}
			}
			return asset;
		}
		return null;
	}

	public static T LoadResource<T>(string path) where T : UnityEngine.Object
	{
		if (!CheckVersion.Instance.UseBundle)
		{
			return UnityEngine.Resources.Load<T>(path);
		}
		string key = path.ToLower() + ".data";
		string cacheKey = key;
		// A Spine folder can hold a texture and another asset that map to the same bundle key. For
		// example, "Spine/Hero" loaded as Texture is cached under "spine/hero.data_texture", while
		// the bundle lookup still uses "spine/hero.data".
		if (key.Contains("spine/") && typeof(T).ToString() == "UnityEngine.Texture")
		{
			cacheKey += "_texture";
		}
		if (ResourceLoad.objs.ContainsKey(cacheKey))
		{
			return ResourceLoad.objs[cacheKey] as T;
		}
		System.Collections.Generic.List<UnityEngine.AssetBundle> targetAssetBundles = ResourceLoad.GetTargetAssetBundles(key);
		if (targetAssetBundles != null && targetAssetBundles.Count > 0)
		{
			UnityEngine.AssetBundle bundle = System.Array.FindLast<UnityEngine.AssetBundle>(targetAssetBundles.ToArray(), (UnityEngine.AssetBundle b) => b.name.Contains(key));
			string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(path);
			// For "Spine/Hero.atlas", GetFileNameWithoutExtension gives "Hero", so ".atlas" is
			// appended again to load the asset named "Hero.atlas".
			if (path.Contains(".atlas") && !fileNameWithoutExtension.Contains(".atlas"))
			{
				fileNameWithoutExtension += ".atlas";
			}
			T asset = bundle.LoadAsset<T>(fileNameWithoutExtension);
			if (!ResourceLoad.objs.ContainsKey(cacheKey))
			{
				ResourceLoad.objs.Add(cacheKey, asset);
			}
			if (asset == null)
			{
				UnityEngine.Debug.Log("not found =" + fileNameWithoutExtension);
			}
			for (int i = 0; i < targetAssetBundles.Count; i++)
			{
				if (!ResourceLoad.UIAssetbundles.ContainsValue(targetAssetBundles[i]))
				{
					targetAssetBundles[i].Unload(false);
				}
			}
			return asset;
		}
		return null;
	}

	/// <summary>
	/// Returns an empty array unless the path contains "Atlas/Res/". In that case it takes every
	/// manifest bundle whose name contains "atlas/res" and uses that name as it stands, with no
	/// ".data" added, both as the cache key and as the lookup name.
	/// </summary>
	public static UIAtlas[] LoadAllAtlas(string path)
	{
		if (!CheckVersion.Instance.UseBundle)
		{
			return UnityEngine.Resources.LoadAll<UIAtlas>(path);
		}
		System.Collections.Generic.List<UIAtlas> atlases = new System.Collections.Generic.List<UIAtlas>();
		string[] allAssetBundles = ResourceLoad.manifest.GetAllAssetBundles();
		for (int i = 0; i < allAssetBundles.Length; i++)
		{
			if (path.Contains("Atlas/Res/") && allAssetBundles[i].Contains("atlas/res"))
			{
				if (ResourceLoad.objs.ContainsKey(allAssetBundles[i]))
				{
					atlases.Add((ResourceLoad.objs[allAssetBundles[i]] as UnityEngine.GameObject).GetComponent<UIAtlas>());
				}
				else
				{
					System.Collections.Generic.List<UnityEngine.AssetBundle> targetAssetBundles = ResourceLoad.GetTargetAssetBundles(allAssetBundles[i]);
					if (targetAssetBundles != null && targetAssetBundles.Count > 0)
					{
						UnityEngine.AssetBundle bundle = System.Array.FindLast<UnityEngine.AssetBundle>(targetAssetBundles.ToArray(), (UnityEngine.AssetBundle b) => b.name.Contains(allAssetBundles[i]));
						string fileNameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(allAssetBundles[i]);
						// The first letter is upper-cased, so the bundle "atlas/res/icons.data"
						// loads the asset "Icons".
						fileNameWithoutExtension = fileNameWithoutExtension.Substring(0, 1).ToUpper() + fileNameWithoutExtension.Substring(1);
						UnityEngine.GameObject gameObject = bundle.LoadAsset<UnityEngine.GameObject>(fileNameWithoutExtension);
						atlases.Add(gameObject.GetComponent<UIAtlas>());
						if (!ResourceLoad.objs.ContainsKey(allAssetBundles[i]) && gameObject != null)
						{
							ResourceLoad.objs.Add(allAssetBundles[i], gameObject);
						}
						for (int j = 0; j < targetAssetBundles.Count; j++)
						{
							if (!ResourceLoad.UIAssetbundles.ContainsValue(targetAssetBundles[j]))
							{
								targetAssetBundles[j].Unload(false);
							}
						}
					}
				}
			}
		}
		return atlases.ToArray();
	}

	/// <summary>
	/// Returns null for a name not in the manifest. Otherwise it returns the loaded bundles in
	/// dependency order, with the requested bundle last.
	/// </summary>
	private static System.Collections.Generic.List<UnityEngine.AssetBundle> GetTargetAssetBundles(string assetbundleName)
	{
		string[] allAssetBundles = ResourceLoad.manifest.GetAllAssetBundles();
		if (!ResourceLoad.allBundle.Contains(assetbundleName))
		{
			return null;
		}
		System.Collections.Generic.List<string> bundleNames = new System.Collections.Generic.List<string>();
		ResourceLoad.GetDependsAssetBundleInfo(assetbundleName, ref bundleNames);
		System.Collections.Generic.List<UnityEngine.AssetBundle> bundles = new System.Collections.Generic.List<UnityEngine.AssetBundle>();
		for (int i = 0; i < bundleNames.Count; i++)
		{
			bundles.Add(ResourceLoad.LoadBundle(bundleNames[i]));
		}
		return bundles;
	}

	private static bool IsUI(string bundleName)
	{
		// Bundles whose names contain any of these substrings go into UIAssetbundles and are never
		// unloaded by the loaders.
		return bundleName.Contains("atlas/ui/ui") || bundleName.Contains("atlas/alfatex/ui") || bundleName.Contains("atlas/font") || bundleName.Contains("font/") || bundleName.Contains("resources/shaders/");
	}

	private static bool IsTexture(string bundleName)
	{
		return false;
	}

	private static UnityEngine.AssetBundle LoadBundle(string bundleName)
	{
		// A file in the downloaded resource folder takes priority; the streaming folder is only
		// the fallback.
		string filePath = Const.ResourceFolder + "/" + Const.ResData + "/" + bundleName;
		if (!System.IO.File.Exists(filePath))
		{
			filePath = Const.StreamingResourceFolder + Const.ResData + "/" + bundleName;
		}
		if (ResourceLoad.IsUI(bundleName))
		{
			if (!ResourceLoad.UIAssetbundles.ContainsKey(bundleName))
			{
				UnityEngine.AssetBundle assetBundle = UnityEngine.AssetBundle.LoadFromFile(filePath);
				ResourceLoad.UIAssetbundles.Add(bundleName, assetBundle);
			}
			return ResourceLoad.UIAssetbundles[bundleName];
		}
		// Non-UI bundles are loaded again on each request and are unloaded by the caller once the
		// asset has been taken out.
		return UnityEngine.AssetBundle.LoadFromFile(filePath);
	}

	/// <summary>
	/// Depth-first. Each bundle's dependencies are added before the bundle itself, and the Contains
	/// check keeps every name once. Example: if A depends on B and B depends on C, the list becomes
	/// [C, B, A].
	/// </summary>
	private static void GetDependsAssetBundleInfo(string assetbundleName, ref System.Collections.Generic.List<string> Depends)
	{
		string[] allDependencies = ResourceLoad.manifest.GetAllDependencies(assetbundleName);
		if (allDependencies.Length != 0)
		{
			for (int i = 0; i < allDependencies.Length; i++)
			{
				ResourceLoad.GetDependsAssetBundleInfo(allDependencies[i], ref Depends);
			}
		}
		if (!Depends.Contains(assetbundleName))
		{
			Depends.Add(assetbundleName);
		}
	}

	/// <summary>
	/// The manifest bundle is opened only once, but `allBundle` is cleared and filled again on
	/// every call, so calling InitRes twice leaves no duplicate names.
	/// </summary>
	private static void GetAllAssetBundleInfo()
	{
		if (ResourceLoad.manifestBundle == null)
		{
			if (System.IO.File.Exists(Const.ResourceFolder + "/" + Const.ResData + "/Res.data"))
			{
				ResourceLoad.manifestBundle = UnityEngine.AssetBundle.LoadFromFile(Const.ResourceFolder + "/" + Const.ResData + "/Res.data");
			}
			else
			{
				ResourceLoad.manifestBundle = UnityEngine.AssetBundle.LoadFromFile(Const.StreamingResourceFolder + Const.ResData + "/Res.data");
			}
		}
		if (ResourceLoad.manifestBundle != null)
		{
			ResourceLoad.allBundle.Clear();
			// "AssetBundleManifest" is the fixed name Unity gives the manifest asset inside the
			// manifest bundle.
			ResourceLoad.manifest = (UnityEngine.AssetBundleManifest)ResourceLoad.manifestBundle.LoadAsset("AssetBundleManifest");
			string[] allAssetBundles = ResourceLoad.manifest.GetAllAssetBundles();
			for (int i = 0; i < allAssetBundles.Length; i++)
			{
				ResourceLoad.allBundle.Add(allAssetBundles[i]);
			}
		}
	}
}
