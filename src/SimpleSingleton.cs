/// <summary>
/// The base of the game's single-instance classes: the instance is created on first use.
/// </summary>
public class SimpleSingleton<T> where T : class, new()
{
	private static T _singleton;

	/// <summary>
	/// The one instance of T.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (_singleton == null)
			{
				_singleton = new T();
			}
			return _singleton;
		}
	}
}
