using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Receives the SDK's answers, which the native side sends by UnitySendMessage to the object named
/// CallbackName, and raises that delegate of U8SDKInterface.Instance when it has a subscriber. Each
/// answer is one string: OnLoginSuc's is the U8LoginResult as JSON, OnPayContent's its text,
/// OnGetList's the pairs as "key=value&amp;key=value", the Facebook answers "suc,code" (as "true,0"),
/// and the others carry nothing.
/// </summary>
public class U8SDKCallback : MonoBehaviour
{
	public const string CallbackName = "U8SDK_Callback";

	void OnInitSuc(string msg)
	{
		U8SDKInterface.Instance.OnInitSuc?.Invoke();
	}

	void OnInitFail(string msg)
	{
		U8SDKInterface.Instance.OnInitFail?.Invoke();
	}

	void OnPaySuc(string msg)
	{
		U8SDKInterface.Instance.OnPaySuc?.Invoke();
	}

	void OnPayFail(string msg)
	{
		U8SDKInterface.Instance.OnPayFail?.Invoke();
	}

	void OnLoginSuc(string msg)
	{
		U8SDKInterface.Instance.OnLoginSuc?.Invoke(JsonUtility.FromJson<U8LoginResult>(msg));
	}

	void OnLogout(string msg)
	{
		U8SDKInterface.Instance.OnLogout?.Invoke();
	}

	void OnPayContent(string msg)
	{
		U8SDKInterface.Instance.OnPayContent?.Invoke(msg);
	}

	void OnGetList(string msg)
	{
		Dictionary<string, string> list = new Dictionary<string, string>();
		foreach (string pair in msg.Split('&'))
		{
			string[] kv = pair.Split('=');
			list[kv[0]] = kv[1];
		}
		U8SDKInterface.Instance.OnGetList?.Invoke(list);
	}

	void OnFbBind(string msg)
	{
		FbAnswer(U8SDKInterface.Instance.OnFbBind, msg);
	}

	void OnFbUnBind(string msg)
	{
		FbAnswer(U8SDKInterface.Instance.OnFbUnBind, msg);
	}

	void OnFbShift(string msg)
	{
		FbAnswer(U8SDKInterface.Instance.OnFbShift, msg);
	}

	void OnFbShare(string msg)
	{
		FbAnswer(U8SDKInterface.Instance.OnFbShare, msg);
	}

	void OnFbInvite(string msg)
	{
		FbAnswer(U8SDKInterface.Instance.OnFbInvite, msg);
	}

	private static void FbAnswer(System.Delegate handler, string msg)
	{
		string[] parts = msg.Split(',');
		handler?.DynamicInvoke(bool.Parse(parts[0]), int.Parse(parts[1]));
	}
}
