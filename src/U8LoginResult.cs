/// <summary>
/// A login answer from the SDK.
/// </summary>
public class U8LoginResult
{
    public string userId;
    public string userName;
    public string token;
}
