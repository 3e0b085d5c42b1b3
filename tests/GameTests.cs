/*
 * Exercises resource and bundle loading, the Android and iOS SDK bridges, the loading animation,
 * music, and the word filter through their public calls. The Scene helper builds bundle files on
 * disk and UI objects in the engine. Several tests change shared state (the bundle switch, the
 * console writer, a file under Resources) and undo it in finally blocks, so later tests start from
 * the shipped setup. SDK answers are driven by sending messages to the callback GameObject found
 * by name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Spine.Unity;
using UnityEngine;
using Xunit;

public class GameTests
{
	[Fact]
	public void ResourcesAndBundlesLoadWithDependenciesAndTheDownloadedCopyWins()
	{
		// Bundle mode is still off here, so Localization is read without any bundle files.
		Assert.StartsWith("KEY,English", ResourceLoad.LoadResource<TextAsset>("Localization").text);

		// res is the shipped streaming data folder and downloaded is the writable one; both end in
		// a slash, so bundle names append directly.
		string res = Const.StreamingResourceFolder + Const.ResData + "/", downloaded = Const.ResourceFolder + "/" + Const.ResData + "/";
		// Each manifest line names a bundle and then its dependencies after the colon; only
		// ui/main.data has one, common.data.
		Scene.Bundle(res + "Res.data", "AssetBundleManifest.manifest", "ui/main.data: common.data\ncommon.data:\nui/help.data:\natlas/res/farm.data:\n");
		Scene.Bundle(res + "common.data", "Shared.txt", "shared");
		Scene.Bundle(res + "ui/main.data", "Main.txt", "shipped");
		Scene.Bundle(res + "ui/help.data", "Help.txt", "shipped help");
		// Only the main bundle gets a downloaded copy, and that copy is expected to be chosen over
		// the shipped one.
		Scene.Bundle(downloaded + "ui/main.data", "Main.txt", "downloaded");
		Scene.Bundle(res + "atlas/res/farm.data", "Farm.prefab", "UIAtlas");
		// With no downloaded help bundle, UI/Help can only come from the shipped copy.
		File.Delete(downloaded + "ui/help.data");
		// The bundle switch lives on a shared singleton, so the finally block turns it off again
		// for the other tests.
		CheckVersion.Instance.UseBundle = true;
		try
		{
			// InitRes runs only after all bundle files are written and bundle mode is on.
			ResourceLoad.InitRes();
			// The mixed-case path UI/Main resolves to the lower-case ui/main.data.
			Assert.Equal("downloaded", ResourceLoad.LoadResource<TextAsset>("UI/Main").text);
			Assert.Equal("shipped help", ((TextAsset)ResourceLoad.LoadResource("UI/Help")).text);
			// An asset that is in no bundle gives null rather than an exception.
			Assert.Null(ResourceLoad.LoadResource<TextAsset>("UI/Missing"));
			UIAtlas atlas = Assert.Single(ResourceLoad.LoadAllAtlas("Atlas/Res/"));
			// A second load of the same folder returns the very same UIAtlas instance, so atlases
			// are cached after the first load.
			Assert.Same(atlas, Assert.Single(ResourceLoad.LoadAllAtlas("Atlas/Res/")));
		}
		finally
		{
			CheckVersion.Instance.UseBundle = false;
		}
	}

	/// <summary>
	/// Captures what is written to Console.Out while action runs, and restores the previous writer
	/// even if action throws.
	/// </summary>
	static string Printed(Action action)
	{
		TextWriter console = Console.Out;
		var printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(console);
		}
		return printed.ToString();
	}

	[Fact]
	public void SdkCallsReachJavaAndAnswersRaiseTheDelegates()
	{
		U8SDKInterface sdk = U8SDKInterface.Instance;
		var order = new U8PayParams { productId = "gem60", price = "0.99" };
		// reqOrder hands back the same order object it was given.
		Assert.Same(order, sdk.reqOrder(order));
		int paid = 0, failed = 0;
		U8LoginResult login = null;
		sdk.OnPaySuc += () => paid++;
		sdk.OnPayFail += () => failed++;
		sdk.OnLoginSuc += result => login = result;

		// Pay only sends the request, printed here as a call on currentActivity; nothing counts as
		// paid until an answer message arrives.
		Assert.Contains("currentActivity.pay({\"productId\":\"gem60\"", Printed(() => sdk.Pay(order)));
		Assert.Equal(0, paid);
		GameObject callback = GameObject.Find(U8SDKCallback.CallbackName);
		// A pay failure needs no payload, while a login answer carries JSON that fills the
		// U8LoginResult fields.
		callback.SendMessage("OnPayFail", "");
		callback.SendMessage("OnLoginSuc", "{\"userId\":\"7\",\"userName\":\"ann\",\"token\":\"t\"}");
		Assert.Equal((0, 1), (paid, failed));
		Assert.Equal(("7", "ann", "t"), (login.userId, login.userName, login.token));
	}

	[Fact]
	public void SdkAnswersCarryTheirArguments()
	{
		U8SDKInterface sdk = U8SDKInterface.Instance;
		(bool, int) bind = default;
		Dictionary<string, string> goods = null;
		sdk.OnFbBind = (suc, code) => bind = (suc, code);
		sdk.OnGetList = list => goods = list;
		GameObject callback = GameObject.Find(U8SDKCallback.CallbackName);
		// Bind answers are "success,code" text, and list answers are &-separated name=price pairs.
		callback.SendMessage("OnFbBind", "false,12");
		callback.SendMessage("OnGetList", "gem60=0.99&gem300=4.99");
		// OnFbShare arrives with no handler assigned, and the test still expects to reach its
		// asserts.
		callback.SendMessage("OnFbShare", "true,0");
		Assert.Equal((false, 12), bind);
		Assert.Equal("4.99", goods["gem300"]);
	}

	[Fact]
	public void LoadingAnimationShowsAndCloseReleasesItsTexture()
	{
		SharkWidget shark = Scene.Loading();
		GameObject spine = shark.transform.Find("spine").gameObject;
		shark.ShowSpine();
		SkeletonAnimation animation = spine.GetComponent<SkeletonAnimation>();
		Assert.Equal("animation", animation.state.GetCurrent(0).Animation);
		// The time scale is 1.88/3, about 0.627.
		Assert.Equal(1.88f / 3f, animation.state.TimeScale);
		RenderQueueModifier1 behind = spine.GetComponent<RenderQueueModifier1>();
		Assert.Equal(("LabelMsg", RenderQueueModifier1.renderType.BACK), (behind.target.name, behind.type));

		// While the animation is shown, its texture is the same object that Resources.Load
		// returns; after Close a new load gives a different object, so the texture was released.
		Texture texture = spine.GetComponent<Renderer>().materials[0].mainTexture;
		Assert.Same(texture, Resources.Load<Texture>("PreGame/0loading"));
		shark.Close();
		Assert.NotSame(texture, Resources.Load<Texture>("PreGame/0loading"));
	}

	[Fact]
	public void LoadingAnimationStaysAsItWasWhenAResourceIsMissing()
	{
		SharkWidget shark = Scene.Loading();
		GameObject spine = shark.transform.Find("spine").gameObject;
		string png = Application.dataPath + "/Resources/PreGame/0loading.png";
		// Moving the png away makes the resource missing, and the finally block puts it back for
		// the other tests.
		File.Move(png, png + ".off");
		try
		{
			shark.ShowSpine();
		}
		finally
		{
			File.Move(png + ".off", png);
		}
		// ShowSpine then leaves no data asset on the animation and adds no queue modifier.
		Assert.Null(spine.GetComponent<SkeletonAnimation>().skeletonDataAsset);
		Assert.Null(spine.GetComponent<RenderQueueModifier1>());
	}

	[Fact]
	public void MusicPlaysAndFollowsTheSavedSoundSetting()
	{
		var go = new GameObject("Sound");
		go.AddComponent<SoundManager>();
		// Start is sent by hand so the manager is set up before PlayMusic.
		go.SendMessage("Start");
		AudioSource music = go.GetComponent<AudioSource>();
		var theme = new AudioClip { name = "theme" };
		SoundManager.Instance.PlayMusic(theme);
		Assert.True(music.isPlaying);

		// SoundState is static; setting it to false stops the music that is playing.
		SoundManager.SoundState = false;
		Assert.False(music.isPlaying);
		Assert.False(SoundManager.SoundState);
		// Off, music keeps its clip but does not play.
		SoundManager.Instance.StopMusic();
		SoundManager.Instance.PlayMusic(theme);
		Assert.False(music.isPlaying);
		// Turning sound back on plays the clip kept from the earlier PlayMusic.
		SoundManager.SoundState = true;
		Assert.True(music.isPlaying);
	}

	[Fact]
	public void FilterFindsForbiddenWords()
	{
		var filter = new TrieFilter();
		filter.AddKey("damn");
		filter.AddKey("dam");
		filter.AddKey("x");
		// Both damn and dam are keys, and FindOne returns dam.
		Assert.Equal("dam", filter.FindOne("oh damn it"));
		// No match gives an empty string, not null.
		Assert.Equal("", filter.FindOne("oh da"));
		// A one-letter word matches only alone.
		Assert.Equal("x", filter.FindOne("x"));
		Assert.Equal("", filter.FindOne("xyz"));
	}

	[Fact]
	public void IosBridgeCallsTheNativeSide()
	{
		// The free size comes back as a numeric string, and the device id equals the host name.
		Assert.True(ulong.TryParse(IAPCallBack.Instance.IOS_GetASize(), out _));
		Assert.Equal(System.Net.Dns.GetHostName(), IAPCallBack.Instance.IOS_GetDeviceID());
		SystemConfig.logintype = "guest";
		IAPCallBack.Instance.IOSRequestLogin();
		// The login and pay calls are only checked to return without throwing.
		IAPCallBack.Instance.IOSPay("p", "n", "1", "a", "o", "s", "sn", "r", "rn", "e");
	}
}
