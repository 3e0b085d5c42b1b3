/// <summary>
/// Version state. UseBundle makes ResourceLoad read asset bundles instead of Resources; false until set.
/// </summary>
public class CheckVersion
{
	private static CheckVersion _instance = null;

	public bool UseBundle = false;

	public static CheckVersion Instance
	{
		get
		{
			if (CheckVersion._instance == null)
			{
				CheckVersion._instance = new CheckVersion();
			}
			return CheckVersion._instance;
		}
	}
}
