public class SystemConfig
{
	/// <summary>
	/// Passed to the iOS login; empty until set.
	/// </summary>
	public static string logintype = "";
}
