// Stand-in for Unity's bridge to Android's Java side (UnityEngine.AndroidJavaClass, AndroidJavaObject)
// and for UnityEngine.JsonUtility. There is no Java here: each call prints itself with its arguments
// and returns the type's default (an object where an AndroidJavaObject is asked for). It never
// answers, so no payment is ever paid.
using System.Text.Json;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly string name;

		public AndroidJavaObject(string className, params object[] args)
		{
			name = className;
		}

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

		public T Call<T>(string methodName, params object[] args)
		{
			Debug.Log("Android: " + name + "." + methodName + "(" + string.Join(", ", args) + ")");
			return default;
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + name + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(name + "." + fieldName) : default;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	/// <summary>Public fields to and from JSON, handed on to System.Text.Json.</summary>
	public static class JsonUtility
	{
		static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
	}
}
