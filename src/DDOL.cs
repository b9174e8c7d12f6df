/*
 * Holds the current world and level numbers and a world-unlock flag, and keeps its object alive
 * across scene loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class DDOL : MonoBehaviour
{
    public static DDOL instance = null;
    public int CurrentWorld;
    public int CurrentLevel;
    public int CurrentLevel_World;

    public static bool isWorldOpen;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
}
