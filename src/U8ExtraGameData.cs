/// <summary>
/// Game data submitted to the SDK: what kind of submission, and the player's server and role.
/// </summary>
public class U8ExtraGameData
{
    public int dataType;
    public string serverId;
    public string serverName;
    public string roleId;
    public string roleName;
}
