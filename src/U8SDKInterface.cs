/*
 * Defines the abstract contract for the platform SDK layer: abstract methods the game calls for
 * init, login, payment, push notifications and exit, plus public delegate fields that an
 * implementation invokes to report results back. Callers assign handlers to fields such as
 * OnLoginSuc or OnPaySuc, then call methods like Login or Pay, and results arrive later through
 * those fields. One shared instance is reached through Instance, which is created lazily on first
 * access.
 */
using System.Collections.Generic;
using System;

public abstract class U8SDKInterface
{
    public delegate void OnInitSucHandler();

    /// <summary>
    /// These are public delegate fields, not events, so any caller can overwrite or clear them with
    /// plain assignment; attaching a handler with = replaces any earlier one.
    /// </summary>
    public OnInitSucHandler OnInitSuc;

    public delegate void OnInitFailHandler();

    public OnInitFailHandler OnInitFail;

    public delegate void OnPaySucHandler();

    public OnPaySucHandler OnPaySuc;

    public delegate void OnPayFailHandler();

    public OnPayFailHandler OnPayFail;

    public delegate void LoginSucHandler(U8LoginResult data);

    public LoginSucHandler OnLoginSuc;

    public delegate void LogoutHandler();

    public LogoutHandler OnLogout;

    public delegate void OnPayContentHandler(string s);

    public OnPayContentHandler OnPayContent;

    public delegate void FbBindHandler(bool suc, int code);

    public FbBindHandler OnFbBind;

    public delegate void FbUnBindHandler(bool suc, int code);

    public FbUnBindHandler OnFbUnBind;

    public delegate void FbShiftHandler(bool suc, int code);

    public FbShiftHandler OnFbShift;

    public delegate void GetListSucHandler(Dictionary<string, string> s);

    public GetListSucHandler OnGetList;

    public delegate void FbShareHandler(bool suc, int code);
    public FbShareHandler OnFbShare;

    public delegate void FbInviteHandler(bool suc, int code);
    public FbShareHandler OnFbInvite;

    /// <summary>
    /// Backing field for Instance; it stays null until Instance is first read.
    /// </summary>
    static U8SDKInterface _instance;

    public abstract void Init();

    public abstract void ReInit();

    public abstract string GetDeviceID();

    public abstract int GetAvailableSize();

    public abstract void Login();
    public abstract void LoginCustom(string customData);

    public abstract void SwitchLogin();

    public abstract bool Logout();

    public abstract bool ShowAccountCenter();

    public abstract void SubmitGameData(U8ExtraGameData data);

    public abstract bool SDKExit();

    public abstract void GetGoodsList();

    public abstract void Pay(U8PayParams data);

    public abstract void RepairOrder();

    public abstract bool IsSupportExit();

    public abstract bool IsSupportAccountCenter();

    public abstract bool IsSupportLogout();

    public abstract void setLocalPush(int id, string title, string message,int hour,int minutes);

    public abstract void setPushTime(int id, string title, string message,DateTime newDate);

    public abstract void stopPush(int id);

    public abstract void ShowFloat(bool active);

    public abstract byte[] getCodebytes();

    public abstract void ShowTips(string tips);

    public static U8SDKInterface Instance
    {
        get
        {
            if (_instance == null)
            {
                // Always constructs SDKInterfaceAndroid, never SDKInterfaceDefault; every later
                // read returns this same object.
                _instance = new SDKInterfaceAndroid();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Returns the argument unchanged; no order request is made here.
    /// </summary>
    public U8PayParams reqOrder(U8PayParams data)
    {
        return data;
    }

}
