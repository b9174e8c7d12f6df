/*
 * At Start, shows and plays every particle system in parti when
 * Check_GameComplete.isCompletePopUpShow is true, and hides them all otherwise. Start is public,
 * so it can be called again to refresh this.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Level_Star_Controller : MonoBehaviour {

    public static Level_Star_Controller instance;
	public List<ParticleSystem> parti=new List<ParticleSystem>();
	void Awake () {
		instance = this;
	}

	// Use this for initialization
	public void Start () {
		
        if (!Check_GameComplete.isCompletePopUpShow)
        {
			for (int j = 0; j < parti.Count; j++) {
				parti [j].gameObject.SetActive (false);
			}
		}
        else
        {
			for (int j = 0; j < parti.Count; j++) {
				parti [j].gameObject.SetActive (true);
				parti[j].Play ();
			}
		}
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
