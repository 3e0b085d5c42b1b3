/// <summary>
/// A payment, its fields named as IAPCallBack.IOSPay names its arguments.
/// </summary>
public class U8PayParams
{
    public string productId;
    public string productName;
    public string price;
    public string Account;
    public string orderID;
    public string serverId;
    public string serverName;
    public string roleId;
    public string roleName;
    public string extension;
}
