/*
 * A lazily created singleton that wraps native iOS plugin functions for SDK start-up, login,
 * quitting, payment, a floating icon, Facebook binding and sharing, device and SDK queries, and
 * data submission. Most public methods forward their arguments unchanged to one extern function
 * and return its result, if any. The login call passes the shared `SystemConfig.logintype` string
 * instead of taking a parameter. The class keeps no state besides the instance, so callers can use
 * any method in any order; ordering rules, such as starting the SDK first, would come from the
 * native side.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class IAPCallBack
{
	/// <summary>
	/// Created on first access to Instance; nothing else is stored, so the instance is only a
	/// handle to the static native entry points.
	/// </summary>
	private static IAPCallBack _instance = null;

	public static IAPCallBack Instance
	{
		get
		{
			if (IAPCallBack._instance == null)
			{
				IAPCallBack._instance = new IAPCallBack();
			}
			return IAPCallBack._instance;
		}
	}

	/// <summary>
	/// "__Internal" binds to functions linked statically into the app binary, as iOS plugins are in
	/// Unity, so these calls only resolve in a build where that native code is linked in.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void u_InitSDK();

	public void IOSInitSDK()
	{
		// Logged before the native call, so the message appears even if native initialisation
		// never returns.
		Debug.Log("u InitIAP");
		IAPCallBack.u_InitSDK();
	}

	[DllImport("__Internal")]
	private static extern string u_getDeviceID();

	[DllImport("__Internal")]
	private static extern string u_getSDKVersion();

	[DllImport("__Internal")]
	private static extern string u_GetASize();

	/// <summary>
	/// The ten strings are marshalled by position, not by name, so their order here must match the
	/// native function's parameter order exactly.
	/// </summary>
	[DllImport("__Internal")]
	private static extern void u_requestPayment(string productId, string productName, string price, string Account, string orderID, string serverId, string serverName, string roleId, string roleName, string extension);

	[DllImport("__Internal")]
	private static extern void u_RequestLogin(string logintype);

	[DllImport("__Internal")]
	private static extern void u_RequestQuit();

	[DllImport("__Internal")]
	private static extern void u_ShowFloatIcon();

	[DllImport("__Internal")]
	private static extern void u_HideFloatIcon();

	[DllImport("__Internal")]
	private static extern void u_facebookBinding();

	[DllImport("__Internal")]
	private static extern void u_facebookUnBinding();

	[DllImport("__Internal")]
	private static extern void u_switchAByFacebook();

	[DllImport("__Internal")]
	private static extern void u_facebookSharePhoto(string path);

	[DllImport("__Internal")]
	private static extern void u_facebookShareLink(string s);

	[DllImport("__Internal")]
	private static extern void u_facebookInvite(string title, string msg);

	[DllImport("__Internal")]
	private static extern void u_SubmitData(string sData);

	public void IOS_GetProducList()
	{
	}

	public void IOSPay(string productId, string productName, string price, string Account, string orderID, string serverId, string serverName, string roleId, string roleName, string extension)
	{
		IAPCallBack.u_requestPayment(productId, productName, price, Account, orderID, serverId, serverName, roleId, roleName, extension);
	}

	public void IOSRepairOrder()
	{
	}

	public void ClearSavePay()
	{
	}

	public void IOSRequestLogin()
	{
		// `logintype` starts as an empty string, so the native login receives "" until some code
		// assigns it.
		IAPCallBack.u_RequestLogin(SystemConfig.logintype);
	}

	public void IOSRequestQuit()
	{
		IAPCallBack.u_RequestQuit();
	}

	public void IOSShowFloatIcon()
	{
		IAPCallBack.u_ShowFloatIcon();
	}

	public void IOSHideFloatIcon()
	{
		IAPCallBack.u_HideFloatIcon();
	}

	public string IOS_GetDeviceID()
	{
		// Not cached: each call goes into native code again and returns whatever string it
		// produces.
		return IAPCallBack.u_getDeviceID();
	}

	public string IOS_GetSDKVersion()
	{
		return IAPCallBack.u_getSDKVersion();
	}

	public string IOS_GetASize()
	{
		return IAPCallBack.u_GetASize();
	}

	public void IOS_switchAByFacebook()
	{
		IAPCallBack.u_switchAByFacebook();
	}

	public void IOS_facebookBinding()
	{
		IAPCallBack.u_facebookBinding();
	}

	public void IOS_facebookUnBinding()
	{
		IAPCallBack.u_facebookUnBinding();
	}

	public void IOS_facebookSharePhoto(string path)
	{
		IAPCallBack.u_facebookSharePhoto(path);
	}

	public void IOS_facebookShareLink(string msg)
	{
		IAPCallBack.u_facebookShareLink(msg);
	}

	public void IOS_facebookInvite(string title, string msg)
	{
		IAPCallBack.u_facebookInvite(title, msg);
	}

	public void IOS_SubmitData(string sData)
	{
		IAPCallBack.u_SubmitData(sData);
	}
}
