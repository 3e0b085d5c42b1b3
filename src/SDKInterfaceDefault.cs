/*
 * Provides a concrete U8SDKInterface whose members do no platform work: most are empty or only
 * write a log line, and the ones that return a value hand back fixed results. Every bool query and
 * action reports false, so callers see no support for exit, account center or logout, and
 * getCodebytes yields null.
 */
using UnityEngine;
using System;

public class SDKInterfaceDefault : U8SDKInterface
{
    public SDKInterfaceDefault()
    {
    }

    public override void Init()
    {
    }

    public override void ReInit()
    {
    }

    /// <summary>
    /// Returns the same fixed string on every call, so every device that uses this implementation
    /// reports one identical ID.
    /// </summary>
    public override string GetDeviceID()
    {
        return "0000000000000000000000";
    }

    /// <summary>
    /// Constant result that does not depend on any actual storage measurement.
    /// </summary>
    public override int GetAvailableSize()
    {
        return 99999;
    }

    public override void Login()
    {
        Debug.Log("默认初始化");
    }
    public override void LoginCustom(string customData)
    {
        Debug.Log("默认初始化");
    }

    public override void SwitchLogin()
    {
        Debug.Log("默认初始化");
    }

    /// <summary>
    /// Returning false here agrees with IsSupportLogout, which also returns false.
    /// </summary>
    public override bool Logout()
    {
        Debug.Log("默认Logout");
        return false;
    }

    public override bool ShowAccountCenter()
    {
        Debug.Log("默认ShowAccountCenter");
        return false;
    }

    public override void SubmitGameData(U8ExtraGameData data)
    {
        Debug.Log("默认SubmitGameData");
    }

    public override bool SDKExit()
    {
        Debug.Log("默认SDKExit");
        return false;
    }

    public override void GetGoodsList()
    {
    }

    public override void Pay(U8PayParams data)
    {
        Debug.Log("默认Pay");
    }

    public override void RepairOrder()
    {
    }

    public override bool IsSupportExit()
    {
        Debug.Log("默认IsSupportExit");
        return false;
    }

    public override bool IsSupportAccountCenter()
    {
        Debug.Log("默认IsSupportAccountCenter");
        return false;
    }

    public override bool IsSupportLogout()
    {
        Debug.Log("默认IsSupportLogout");
        return false;
    }

    public override void setPushTime(int id, string title, string message, DateTime newDate)
    {
    }
    public override void setLocalPush(int id, string title, string message, int hour, int minutes)
    {
    }
    public override void stopPush(int id)
    {
    }

    public override void ShowFloat(bool active)
    {
    }

    /// <summary>
    /// Callers receive null rather than an empty array and must handle that case.
    /// </summary>
    public override byte[] getCodebytes()
    {
        return null;
    }

    public override void ShowTips(string tips)
    {
    }
}
