/*
 * Forwards each U8SDKInterface call to the Unity activity on the Java side through one
 * AndroidJavaObject. Payment and game data are turned into JSON with JsonUtility, and Java's
 * strings, ints, bools and byte arrays come back from Call<T> as they are. The constructor must
 * run before any other method, since it makes the callback object and fetches the activity that
 * every other method calls.
 */
using UnityEngine;
using System;

/// <summary>
/// Android binding: each call goes to the Java side, the Unity activity. Its answers come back by
/// UnitySendMessage to the U8SDKCallback object made here, which raises the delegates.
/// </summary>
public class SDKInterfaceAndroid : U8SDKInterface
{
    /// <summary>
    /// The current activity, read once from com.unity3d.player.UnityPlayer in the constructor; each
    /// method calls Java through it.
    /// </summary>
    private AndroidJavaObject jo;

    public SDKInterfaceAndroid()
    {
        // Made before the activity is fetched, so the object that receives Java's answers exists
        // under U8SDKCallback.CallbackName before any call can be answered.
        new GameObject(U8SDKCallback.CallbackName).AddComponent<U8SDKCallback>();
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
    }

    public override void Init()
    {
        jo.Call("init");
    }

    public override void ReInit()
    {
        jo.Call("reInit");
    }

    public override string GetDeviceID()
    {
        return jo.Call<string>("getDeviceID");
    }

    public override int GetAvailableSize()
    {
        return jo.Call<int>("getAvailableSize");
    }

    public override void Login()
    {
        Debug.Log("AndroidLogin");
        jo.Call("login");
    }
    public override void LoginCustom(string customData)
    {
        Debug.Log("AndroidLoginCustom");
        jo.Call("loginCustom", customData);
    }

    public override void SwitchLogin()
    {
        Debug.Log("AndroidSwitchLogin");
        jo.Call("switchLogin");
    }

    public override bool Logout()
    {
        Debug.Log("AndroidLogout");
        return jo.Call<bool>("logout");
    }

    public override bool ShowAccountCenter()
    {
        Debug.Log("AndroidShowAccountCenter");
        return jo.Call<bool>("showAccountCenter");
    }

    public override void SubmitGameData(U8ExtraGameData data)
    {
        Debug.Log("AndroidSubmitGameData");
        // JsonUtility writes the public fields of U8ExtraGameData, so the Java side gets one JSON
        // string rather than separate arguments.
        jo.Call("submitGameData", JsonUtility.ToJson(data));
    }

    public override bool SDKExit()
    {
        Debug.Log("AndroidSDKExit");
        return jo.Call<bool>("exit");
    }

    public override void GetGoodsList()
    {
        jo.Call("getGoodsList");
    }

    public override void Pay(U8PayParams data)
    {
        // The result comes later, as OnPaySuc or OnPayFail.
        Debug.Log("AndroidPay");
        jo.Call("pay", JsonUtility.ToJson(data));
    }

    public override void RepairOrder()
    {
        jo.Call("repairOrder");
    }

    public override bool IsSupportExit()
    {
        Debug.Log("AndroidIsSupportExit");
        return jo.Call<bool>("isSupportExit");
    }

    public override bool IsSupportAccountCenter()
    {
        Debug.Log("AndroidIsSupportAccountCenter");
        return jo.Call<bool>("isSupportAccountCenter");
    }

    public override bool IsSupportLogout()
    {
        Debug.Log("AndroidIsSupportLogout");
        return jo.Call<bool>("isSupportLogout");
    }

    /// <summary>
    /// A newDate whose Kind is Local or Unspecified is read in the device's time zone, and a Utc
    /// one as it is, before the conversion to milliseconds.
    /// </summary>
    public override void setPushTime(int id, string title, string message, DateTime newDate)
    {
        // Java takes the time as milliseconds since 1970.
        jo.Call("setPushTime", id, title, message, new DateTimeOffset(newDate).ToUnixTimeMilliseconds());
    }
    /// <summary>
    /// Hour and minutes go to Java as given, with no range check here.
    /// </summary>
    public override void setLocalPush(int id, string title, string message, int hour, int minutes)
    {
        jo.Call("setLocalPush", id, title, message, hour, minutes);
    }
    public override void stopPush(int id)
    {
        jo.Call("stopPush", id);
    }

    public override void ShowFloat(bool active)
    {
        jo.Call("showFloat", active);
    }

    public override byte[] getCodebytes()
    {
        return jo.Call<byte[]>("getCodebytes");
    }

    public override void ShowTips(string tips)
    {
        jo.Call("showTips", tips);
    }
}
