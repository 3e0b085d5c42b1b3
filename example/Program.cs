// Plays the engine's part: builds the objects that the scripts look up, adds their components,
// sends Start, Update and OnClick, and prints what each job did.
using Spine.Unity;
using UnityEngine;

Debug.Log("== 1 confirmation dialog");
F_WinOK dialog = Scene.Dialog();
UIPanel panel = dialog.GetComponent<UIPanel>();
// Both buttons are children that Scene.Dialog made, found by exact name among the dialog's direct
// children.
GameObject ok = dialog.transform.Find("BTOK").gameObject, close = dialog.transform.Find("BTClose").gameObject;
dialog.CheckUI("A new version is ready. Download it?", () => Debug.Log("ok called"), null);
Debug.Log("shows \"" + dialog.transform.Find("Label").GetComponent<UILabel>().text + "\", panel enabled " + panel.enabled);
// Sends OnClick to every behaviour on the button, as the engine would when the button is clicked.
ok.SendMessage("OnClick");
Debug.Log("after OK: panel enabled " + panel.enabled);
// Subscribed before the Close click, so the output shows whether that click reaches
// Application.Quit, which here only raises this event.
Application.quitting += () => Debug.Log("Application.Quit");
dialog.CheckUI("Quit?", null, null);
close.SendMessage("OnClick");

Debug.Log("== 2 letterbox on a 1280x960 screen");
// 1280x960 is narrower than 16:9 (1280*720 < 960*1280), so UIRoot reports an active height of
// round(1280*960/1280) = 960 and a pixel size adjustment of 960/960 = 1.
GameObject back = Scene.Letterbox(1280, 960);
foreach (string side in new[] { "left", "right", "top", "bottom" })
{
	UIWidget bar = back.transform.Find(side).GetComponent<UIWidget>();
	Debug.Log(side + ": active " + bar.gameObject.activeSelf + ", " + bar.width + "x" + bar.height + " at y " + bar.transform.localPosition.y);
}

Debug.Log("== 3 iOS bridge");
SystemConfig.logintype = "guest";
IAPCallBack.Instance.IOSInitSDK();
IAPCallBack.Instance.IOSRequestLogin();
IAPCallBack.Instance.IOSPay("gem60", "60 gems", "0.99", "acc7", "order42", "s1", "Server One", "r9", "Hero", "ext");
Debug.Log("device id " + IAPCallBack.Instance.IOS_GetDeviceID() + ", free size " + IAPCallBack.Instance.IOS_GetASize());

Debug.Log("== 4 language selection");
var languages = new GameObject("Language");
UIPopupList list = languages.AddComponent<UIPopupList>();
languages.AddComponent<LanguageSelection>();
// Start is sent by hand because adding a component runs only Awake here; the popup list was added
// first, so it is already in place.
languages.SendMessage("Start");
Debug.Log("list " + string.Join(", ", list.items) + "; showing " + list.value);
// A new value runs the list's onChange handlers with UIPopupList.current pointing at the list; the
// same value again would run nothing.
list.value = "Chinese";
Debug.Log("picked Chinese: Localization.language = " + Localization.language);

Debug.Log("== 5 render queue on child renderers");
var effect = new GameObject("Effect");
// The shared material starts at 3000, so the printout can tell whether only the renderer's own
// copy changed.
var shared = new Material(Shader.Find("Unlit")) { renderQueue = 3000 };
Scene.Child(effect, "particles").AddComponent<Renderer>().sharedMaterials = new[] { shared };
RenderQueueModifier modifier = effect.AddComponent<RenderQueueModifier>();
modifier.offQueue = 2;
modifier.SetQueue(3010);
Renderer particles = effect.transform.Find("particles").GetComponent<Renderer>();
// materials makes the renderer's own copies on first use, so this compares that copy with the
// shared material.
Debug.Log("SetQueue(3010), offQueue 2: own material " + particles.materials[0].renderQueue + ", shared " + shared.renderQueue);

Debug.Log("== 6, 7 render queue following a widget at 3005");
var label = new GameObject("Title");
// No panel sets drawCall here, so a draw call at render queue 3005 is given by hand.
label.AddComponent<UILabel>().drawCall = new UIDrawCall { renderQueue = 3005 };
var front = new GameObject("Front");
Renderer frontRenderer = front.AddComponent<Renderer>();
frontRenderer.sharedMaterials = new[] { new Material(Shader.Find("Unlit")) };
RenderQueueModifier1 follow = front.AddComponent<RenderQueueModifier1>();
follow.target = label;
var glow = new GameObject("Glow");
RenderQueueModifier2 followOff = glow.AddComponent<RenderQueueModifier2>();
glow.AddComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Unlit")) };
followOff.target = label;
followOff.offQueue = 2;
front.SendMessage("Start");
front.SendMessage("Update");
glow.SendMessage("Start");
glow.SendMessage("Update");
Debug.Log("FRONT: " + frontRenderer.materials[0].renderQueue + "; FRONT with offQueue 2: " + glow.GetComponent<Renderer>().materials[0].renderQueue);

Debug.Log("== 8 resource loading");
Debug.Log("from Resources: " + ResourceLoad.LoadResource<TextAsset>("Localization").text.Trim());
// StreamingResourceFolder already ends with "/", so res is the Res folder under StreamingAssets,
// with a trailing slash.
string res = Const.StreamingResourceFolder + Const.ResData + "/";
Scene.Bundle(res + "Res.data", "AssetBundleManifest.manifest", "ui/main.data: common.data\ncommon.data:\n");
Scene.Bundle(res + "common.data", "Shared.txt", "shared");
Scene.Bundle(res + "ui/main.data", "Main.txt", "shipped text");
// The same bundle with other text under the persistent folder, so the printout shows which of the
// two copies was read.
Scene.Bundle(Const.ResourceFolder + "/" + Const.ResData + "/ui/main.data", "Main.txt", "downloaded text");
CheckVersion.Instance.UseBundle = true;
ResourceLoad.InitRes();
Debug.Log("from bundle ui/main.data (with common.data): " + ResourceLoad.LoadResource<TextAsset>("UI/Main").text);
CheckVersion.Instance.UseBundle = false;

Debug.Log("== 9 platform SDK");
U8SDKInterface sdk = U8SDKInterface.Instance;
sdk.OnLoginSuc += result => Debug.Log("OnLoginSuc: user " + result.userName + " (" + result.userId + ")");
sdk.Init();
sdk.Login();
// Plays the native side: the login answer goes as JSON to the callback object found by name, which
// parses it into a U8LoginResult and raises OnLoginSuc.
GameObject.Find(U8SDKCallback.CallbackName).SendMessage("OnLoginSuc", "{\"userId\":\"1001\",\"userName\":\"ann\",\"token\":\"t0\"}");
// No pay answer is sent after this, so neither OnPaySuc nor OnPayFail is raised.
sdk.Pay(sdk.reqOrder(new U8PayParams { productId = "gem60", price = "0.99", orderID = "order42" }));

Debug.Log("== 10 loading animation");
SharkWidget shark = Scene.Loading();
GameObject spine = shark.transform.Find("spine").gameObject;
SkeletonAnimation animation = spine.GetComponent<SkeletonAnimation>();
shark.ShowSpine();
RenderQueueModifier1 behind = spine.GetComponent<RenderQueueModifier1>();
Debug.Log("track 0: " + animation.state.GetCurrent(0).Animation + ", time scale " + animation.state.TimeScale + ", " + behind.type + " of " + behind.target.name);
Texture texture = spine.GetComponent<Renderer>().materials[0].mainTexture;
shark.Close();
// Resources returns the same object for a path until UnloadAsset drops it, so a different object
// here shows the texture was released.
Debug.Log("after Close the texture is released: next load is new " + (Resources.Load<Texture>("PreGame/0loading") != texture));

Debug.Log("== 11 sound");
var sound = new GameObject("Sound");
sound.AddComponent<SoundManager>();
// Sent by hand, since only Awake runs when a component is added here.
sound.SendMessage("Start");
SoundManager.Instance.PlayMusic(new AudioClip { name = "theme" });
AudioSource music = sound.GetComponent<AudioSource>();
Debug.Log("music " + music.clip.name + " playing " + music.isPlaying);
SoundManager.SoundState = false;
Debug.Log("sound off: music playing " + music.isPlaying);
SoundManager.SoundState = true;
Debug.Log("sound on: music playing " + music.isPlaying);

Debug.Log("== 12 forbidden words");
TrieFilter.Instance.AddKey("damn");
TrieFilter.Instance.AddKey("x");
// The third answer is quoted so an empty result still shows in the output.
Debug.Log("\"oh damn it\" -> " + TrieFilter.Instance.FindOne("oh damn it") + "; \"x\" -> " + TrieFilter.Instance.FindOne("x") + "; \"xyz\" -> \"" + TrieFilter.Instance.FindOne("xyz") + "\"");

Debug.Log("== 13 button activate");
var panelToHide = new GameObject("Shop");
var button = new GameObject("CloseShop");
UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
activate.target = panelToHide;
activate.state = false;
button.SendMessage("OnClick");
Debug.Log("after click Shop active " + panelToHide.activeSelf);
