using UnityEngine;

/// <summary>
/// Base of the game's one-per-scene behaviours. instance is the component that woke first; a
/// caller that comes earlier finds it in the scene. When the scene has none, instance is null
/// (callers such as ServerSettings test for that), and nothing is created.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (_instance == null)
				_instance = FindObjectOfType<T>();
			return _instance;
		}
	}

	/// <summary>
	/// Subclasses that override this must call base.Awake().
	/// </summary>
	protected virtual void Awake()
	{
		if (_instance == null)
		{
			_instance = this as T;
		}
		else if (_instance != this)
		{
			D.LogW("Singleton<{0}>: a second instance on {1} is ignored.", typeof(T).Name, gameObject.name);
		}
	}
}
