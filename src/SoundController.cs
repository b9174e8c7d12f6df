using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundController : MonoBehaviour
{
    public static SoundController Instance;

    public AudioClip Button_click;
    public AudioClip MergeCard;
    public AudioClip click_Card;
    public AudioClip LevelComplete;
    public AudioClip goUpside_Card;


    void Awake()
    {
        // Places itself at the main camera only when it has no parent, so the source sits at the
        // camera and stays a root, as DontDestroyOnLoad keeps only root objects.
        if (transform.parent == null)
        {
            transform.position = Camera.main.transform.position;
        }
        DontDestroyOnLoad(gameObject);

        // The first copy keeps Instance. A copy in a reloaded scene destroys itself.
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }
    }
}
