/*
 * Looks up the done child of this object in Start. Under it, it finds three star objects and the
 * bestTime object. Other scripts reach these through the static instance set in Awake. The stars
 * are appended, so star1 to star3 follow any entries already in the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarCompleteLevels : MonoBehaviour
{

    public static StarCompleteLevels instance;

    public GameObject done;
    public List<GameObject> stars = new List<GameObject>();
    public GameObject BestScoreText;
    private void Awake()
    {
        instance = this;
    }

    // Use this for initialization
    void Start()
    {
        done = gameObject.transform.Find("done").gameObject;

        stars.Add(gameObject.transform.Find("done").transform.Find("star1").gameObject);
        stars.Add(gameObject.transform.Find("done").transform.Find("star2").gameObject);
        stars.Add(gameObject.transform.Find("done").transform.Find("star3").gameObject);

        BestScoreText = gameObject.transform.Find("done").transform.Find("bestTime").gameObject;
    }
}
