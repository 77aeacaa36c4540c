using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance is the one T in the scene, found on first use and found
/// again once that object is destroyed, as when a scene reload replaces it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
