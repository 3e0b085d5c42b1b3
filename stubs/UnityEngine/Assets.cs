// Stand-in for Unity's assets and rendering data (UnityEngine): Resources and asset bundles read the
// same plain files, each made into an asset by its extension (Asset.Make); an asset bundle file is a
// zip of such files. Renderers only keep their materials: nothing is drawn.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public string text;
	}

	public class Texture : Object { }

	public class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		public Shader shader;

		public Texture mainTexture;

		public int renderQueue;

		public Material(Shader shader)
		{
			this.shader = shader;
		}

		public Material(Material source) : this(source.shader)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			renderQueue = source.renderQueue;
		}
	}

	public class Renderer : Component
	{
		Material[] mShared = new Material[0];

		Material[] mOwn;

		/// <summary>The shared materials; setting them drops this renderer's own copies.</summary>
		public Material[] sharedMaterials
		{
			get => mShared;
			set
			{
				mShared = value;
				mOwn = null;
			}
		}

		public Material sharedMaterial => mShared.FirstOrDefault();

		/// <summary>This renderer's own copies of the shared materials, made on first use.</summary>
		public Material[] materials => mOwn ??= mShared.Select(m => new Material(m)).ToArray();
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
	}

	/// <summary>Made from a text file, one line a bundle: "name: dependency ...".</summary>
	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string[]> bundles = new Dictionary<string, string[]>();

		internal AssetBundleManifest(string text)
		{
			foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				string[] parts = line.Split(':');
				bundles[parts[0].Trim()] = parts.Length > 1 ? parts[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0];
			}
		}

		public string[] GetAllAssetBundles() => bundles.Keys.ToArray();

		public string[] GetAllDependencies(string assetBundleName) =>
			bundles.TryGetValue(assetBundleName, out string[] dependencies) ? dependencies : new string[0];
	}

	static class Asset
	{
		static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type>
		{
			[".txt"] = typeof(TextAsset), [".json"] = typeof(TextAsset), [".bytes"] = typeof(TextAsset),
			[".png"] = typeof(Texture), [".prefab"] = typeof(GameObject), [".manifest"] = typeof(AssetBundleManifest),
		};

		/// <summary>Whether the file of that name makes a T; a component comes from a prefab.</summary>
		public static bool Makes(string file, Type type) =>
			kinds.TryGetValue(Path.GetExtension(file), out Type kind) && (type.IsAssignableFrom(kind) || kind == typeof(GameObject) && typeof(Component).IsAssignableFrom(type));

		public static T As<T>(Object asset) where T : Object => asset as T ?? (asset as GameObject)?.GetComponent<T>();

		public static Object Make(string file, byte[] data)
		{
			string text = Encoding.UTF8.GetString(data);
			Type kind = kinds[Path.GetExtension(file)];
			Object asset = kind == typeof(TextAsset) ? new TextAsset { text = text }
				: kind == typeof(Texture) ? new Texture()
				: kind == typeof(AssetBundleManifest) ? new AssetBundleManifest(text)
				: Prefab(text);
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		/// <summary>A prefab's lines name the types of its components.</summary>
		static GameObject Prefab(string text)
		{
			var prefab = new GameObject();
			foreach (string line in text.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
			{
				prefab.AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(line)).First(t => t != null));
			}
			return prefab;
		}
	}

	/// <summary>Reads Application.dataPath/Resources; the same asset is returned until UnloadAsset.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		static string Root => Application.dataPath + "/Resources/";

		static Object Get(string file)
		{
			if (!loaded.TryGetValue(file, out Object asset))
			{
				loaded[file] = asset = Asset.Make(file, File.ReadAllBytes(file));
			}
			return asset;
		}

		public static Object Load(string path) => Load<Object>(path);

		public static T Load<T>(string path) where T : Object
		{
			string folder = Path.GetDirectoryName(Root + path), name = Path.GetFileName(path);
			string file = Directory.Exists(folder) ? Directory.GetFiles(folder).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name && Asset.Makes(f, typeof(T))) : null;
			return file == null ? null : Asset.As<T>(Get(file));
		}

		public static T[] LoadAll<T>(string path) where T : Object =>
			Directory.Exists(Root + path) ? Directory.GetFiles(Root + path).Where(f => Asset.Makes(f, typeof(T))).Select(f => Asset.As<T>(Get(f))).Where(a => a != null).ToArray() : new T[0];

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (string file in loaded.Where(pair => pair.Value == assetToUnload).Select(pair => pair.Key).ToArray())
			{
				loaded.Remove(file);
			}
		}
	}

	/// <summary>A zip of asset files; its name is the path it was loaded from.</summary>
	public class AssetBundle : Object
	{
		ZipArchive zip;

		public static AssetBundle LoadFromFile(string path) => File.Exists(path) ? new AssetBundle { name = path, zip = ZipFile.OpenRead(path) } : null;

		public Object LoadAsset(string name) => LoadAsset<Object>(name);

		public T LoadAsset<T>(string name) where T : Object
		{
			ZipArchiveEntry entry = zip.Entries.FirstOrDefault(e => Path.GetFileNameWithoutExtension(e.Name).Equals(name, StringComparison.OrdinalIgnoreCase) && Asset.Makes(e.Name, typeof(T)));
			if (entry == null)
			{
				return null;
			}
			using var data = new MemoryStream();
			using (Stream stream = entry.Open())
			{
				stream.CopyTo(data);
			}
			return Asset.As<T>(Asset.Make(entry.Name, data.ToArray()));
		}

		/// <summary>Closes the file; the assets already taken out stay.</summary>
		public void Unload(bool unloadAllLoadedObjects) => zip.Dispose();
	}
}
