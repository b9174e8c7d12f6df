using UnityEngine;

/// <summary>
/// A single music object that survives scene loads, so the background track keeps playing between
/// scenes.
/// </summary>
[RequireComponent(typeof(AudioSource))]
public class MusicController : MonoBehaviour
{
    public static MusicController Instance;
	void Awake()
	{
		// Camera.main must exist here. An object without a parent is placed at that camera and
		// stays a root, as DontDestroyOnLoad keeps only root objects.
		if (transform.parent == null)
		{
			transform.position = Camera.main.transform.position;
		}
		// DontDestroyOnLoad runs before the duplicate check. A second copy is kept alive briefly
		// and then destroyed, and the first copy stays as Instance.
		DontDestroyOnLoad(gameObject);
		if (Instance == null)
		{
			Instance = this;
		}
		else if (Instance != this)
		{
			Destroy(gameObject);
		}
	}

	
	void Update()
	{
	}
	
}
