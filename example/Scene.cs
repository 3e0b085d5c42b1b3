// The objects that the scripts look up, built as a scene of the game would hold them. The example and
// the tests both build them here.
using System.IO;
using System.IO.Compression;
using Spine.Unity;
using UnityEngine;

public static class Scene
{
	public static GameObject Child(GameObject parent, string name)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	/// <summary>The dialog with its Label, BTOK and BTClose, after InitUI.</summary>
	public static F_WinOK Dialog()
	{
		var win = new GameObject("WinOK");
		win.AddComponent<UIPanel>();
		Child(win, "Label").AddComponent<UILabel>();
		Child(win, "BTOK").AddComponent<BoxCollider>();
		Child(win, "BTClose").AddComponent<BoxCollider>();
		F_WinOK dialog = win.AddComponent<F_WinOK>();
		dialog.InitUI();
		return dialog;
	}

	/// <summary>FillBack under a UIRoot with its four bars hidden, started on a screen of that size.</summary>
	public static GameObject Letterbox(int width, int height)
	{
		Screen.SetResolution(width, height, false);
		var root = new GameObject("UIRoot");
		root.AddComponent<UIRoot>();
		GameObject back = Child(root, "FillBack");
		foreach (string side in new[] { "left", "right", "top", "bottom" })
		{
			Child(back, side).AddComponent<UIWidget>().gameObject.SetActive(false);
		}
		back.AddComponent<FillBack>();
		back.SendMessage("Start");
		return back;
	}

	/// <summary>The loading widget with its spine and LabelMsg, after Init.</summary>
	public static SharkWidget Loading()
	{
		var loading = new GameObject("Loading");
		Child(loading, "spine").AddComponent<SkeletonAnimation>();
		Child(loading, "LabelMsg").AddComponent<UILabel>();
		SharkWidget shark = loading.AddComponent<SharkWidget>();
		shark.Init();
		return shark;
	}

	/// <summary>An asset bundle file holding one asset file.</summary>
	public static void Bundle(string path, string entry, string text)
	{
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.Delete(path);
		using ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create);
		using var writer = new StreamWriter(zip.CreateEntry(entry).Open());
		writer.Write(text);
	}
}
