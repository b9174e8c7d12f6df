/*
 * Builds the level-select screen from saved PlayerPrefs. Start seeds first-run keys for seven
 * worlds, locks unbought worlds and unreached levels, computes each world's progress and star
 * count, and fills the UI texts. Each world w uses two keys: "World"+w is 1 when unlocked and 0
 * when locked, and "CurrentLevel"+w is the next level to play in that world, with 0 meaning none
 * reached. LevelClick turns a global level number into a world and an in-world level on DDOL, then
 * loads the Main scene. SetStar draws the done marker, stars and best time for one completed
 * level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class Level : MonoBehaviour {

    public static Level instance;

    [Header ("Texts")]
    public Text GameTotalStar;
    public int TotalStar;

	[Header("Other")]
	public List<Button> All_World = new List<Button>();
	public Sprite World_Locked;


    public List<Button> World_levels = new List<Button>();
	public List <Button> World_levels1 = new List <Button> ();
	public List <Button> World_levels2 = new List <Button> ();
	public List <Button> World_levels3 = new List <Button> ();
	public List <Button> World_levels4 = new List <Button> ();
	public List <Button> World_levels5 = new List <Button> ();
	public List <Button> World_levels6 = new List <Button> ();
	public List <Button> World_levels7 = new List <Button> ();
	/// <summary>
	/// Start fills MasterList, MasterList_Locked and Done_Level_Master with the numbered per-world
	/// lists 1 to 7 in order, so index 0 is world 1. World_levels, World_levels_Locked_Sprite and
	/// doneLevels are not added to them.
	/// </summary>
	public List <List <Button>> MasterList = new List<List<Button>>();


	public List <Sprite> World_levels_Locked_Sprite = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite1 = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite2 = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite3 = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite4 = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite5 = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite6 = new List <Sprite> ();
	public List <Sprite> World_levels_Locked_Sprite7 = new List <Sprite> ();
	public List <List<Sprite>> MasterList_Locked= new List<List<Sprite>>();


	public List <GameObject> doneLevels = new List<GameObject>();
	public List <GameObject> doneLevels1 = new List <GameObject>();
	public List <GameObject> doneLevels2 = new List <GameObject>();
	public List <GameObject> doneLevels3 = new List <GameObject>();
	public List <GameObject> doneLevels4 = new List <GameObject>();
	public List <GameObject> doneLevels5 = new List <GameObject>();
	public List <GameObject> doneLevels6 = new List <GameObject>();
	public List <GameObject> doneLevels7 = new List <GameObject>();
	public List <List<GameObject>> Done_Level_Master= new List<List<GameObject>>();






	public List <Text> Progress_Level_text = new List <Text> ();
	public List <int> Progress_of_level  = new List <int> ();


	public List <Text> Star_Counter_Text = new List <Text> ();
	public List <int> Star_Counter= new List <int> ();

	public List <Text> Star_Counter_Individual = new List <Text> ();

	/// <summary>
	/// Start adds one entry per world in order: 1 when the world is unlocked, 0 when it is locked.
	/// </summary>
	public List<int> World_Status=new List <int>();
	public List<float> Price_World=new List <float>();

	/// <summary>
	/// BuyIcon[i] belongs to world i+2, because the loop that shows these icons skips world 1.
	/// </summary>
	public List<GameObject> BuyIcon=new List<GameObject>();

	void Awake () {
        instance = this;
	}

    void Start () {
		DDOL.instance.CurrentLevel = PlayerPrefs.GetInt ("CurrentLevel");

		// These lists must be filled before the loops below index them with world-1.
		MasterList.Add(World_levels1); //0
		MasterList.Add(World_levels2); //1
		MasterList.Add(World_levels3); //2
		MasterList.Add(World_levels4); //3
		MasterList.Add(World_levels5); //4
		MasterList.Add(World_levels6); //5
		MasterList.Add(World_levels7); //6


		MasterList_Locked.Add (World_levels_Locked_Sprite1);
		MasterList_Locked.Add (World_levels_Locked_Sprite2);
		MasterList_Locked.Add (World_levels_Locked_Sprite3);
		MasterList_Locked.Add (World_levels_Locked_Sprite4);
		MasterList_Locked.Add (World_levels_Locked_Sprite5);
		MasterList_Locked.Add (World_levels_Locked_Sprite6);
		MasterList_Locked.Add (World_levels_Locked_Sprite7);


		Done_Level_Master.Add (doneLevels1);
		Done_Level_Master.Add (doneLevels2);
		Done_Level_Master.Add (doneLevels3);
		Done_Level_Master.Add (doneLevels4);
		Done_Level_Master.Add (doneLevels5);
		Done_Level_Master.Add (doneLevels6);
		Done_Level_Master.Add (doneLevels7);

		// START
		for (int w = 1; w <= 7; w++)
		{
			// World 1 is seeded as unlocked at level 1, and the other worlds as locked at 0.
			// Existing keys are never overwritten, so purchases and saved progress survive.
			if (w == 1) // For First Time
			{
				if (!PlayerPrefs.HasKey ("World" + w))
				{
					PlayerPrefs.SetInt ("World" + w, 1); // unlock World 1
				}
				if (!PlayerPrefs.HasKey ("CurrentLevel" + w))
				{
					PlayerPrefs.SetInt ("CurrentLevel" + w, 1); // World 1 starts at Level 1
				}
			}
			else
			{
				if (!PlayerPrefs.HasKey ("World" + w))
				{
					PlayerPrefs.SetInt ("World" + w, 0); // Lock World
				}
				if (!PlayerPrefs.HasKey ("CurrentLevel" + w))
				{
					PlayerPrefs.SetInt ("CurrentLevel" + w, 0); // Level 1 of World NOT DONE
				}
			}
		}
//		* Level 1 .. 12 (WORLD 1)
//		* Level 13 .. 22 (WORLD 2)
//		* Level 23 .. 32 (WORLD 3)
//		* Level 33 .. 44 (WORLD 4)
//		* Level 45 .. 56 (WORLD 5)
//		* Level 57 .. 67 (WORLD 6)
//		* Level 68 .. 79 (WORLD 7)
		// STOP

		for (int a = 0; a < World_levels.Count; a++) {
			// Every World_levels button needs a child named "done". If Find returns null, the
			// .gameObject access throws.
			doneLevels.Add(World_levels [a].transform.Find ("done").gameObject);
		}

		for (int W_status = 1; W_status <= 7; W_status++) {
			if (PlayerPrefs.GetInt ("World" + W_status) == 0) { // IF THE WORLD IS NOT UNLOCK
				
				All_World[W_status-1].GetComponent<Image>().sprite  = World_Locked; // SET THE SPRITE
				World_Status.Add (0);
			}
			else 
			{
				int completed_levels = PlayerPrefs.GetInt ("CurrentLevel" + W_status);

				// Buttons from index completed_levels onward are disabled and get the locked
				// sprite at the same index. For example, CurrentLevel3 = 4 leaves indexes 0 to 3
				// (levels 1 to 4) playable and locks the rest.
				for (int k = completed_levels; k <  MasterList[W_status-1].Count; k++) {	

					MasterList [W_status-1] [k].interactable = false; // Lock the Last World Levels From k
					MasterList [W_status-1] [k].GetComponent<Image>().sprite = MasterList_Locked [W_status-1] [k]; // THIS TIME SET THE SPRITE

				}

				World_Status.Add (1);

			}
		}
		// Starts at 1 so world 1 never shows a buy icon. World_Status[k] is world k+1, and its
		// icon is BuyIcon[k-1].
		for(int k=1;k<World_Status.Count;k++)
		{
			if (World_Status [k] == 0) {
				BuyIcon [k-1].SetActive (true);
			} 
		}
		// Progress Start
		for (int a = 1; a <= 7; a++) {
			// The divisor is the world's level count: 12 for worlds 1, 4, 5 and 7, 11 for world 6,
			// and 10 for worlds 2 and 3. f is a float, so the division is not integer division.
			// For example, world 1 at CurrentLevel 7 gives (6/12)*100 = 50.
			if (a == 1 || a == 4 || a == 5 || a == 7) {
				float f = PlayerPrefs.GetInt ("CurrentLevel" + a);
				// A world that was never started shows 0 instead of the negative value that
				// (0-1)/12*100 would give.
				if (f == 0) {
					Progress_of_level.Add (0);
				} else {
					int progress = (int)(((f - 1) / 12) * 100);

					Progress_of_level.Add (progress);
				}
			} else if (a == 6) {
				float f = PlayerPrefs.GetInt ("CurrentLevel" + a);
				if (f == 0) {
					Progress_of_level.Add (0);
				} else {
					int progress = (int)(((f - 1) / 11) * 100);

					Progress_of_level.Add (progress);
				}
			}
			else {
				float f = PlayerPrefs.GetInt ("CurrentLevel" + a);
				if (f == 0) {
					Progress_of_level.Add (0);
				} else {
					int progress = (int)(((f - 1) / 10) * 100);

					Progress_of_level.Add (progress);
				}
			}

		}

		for (int d = 0; d < Progress_of_level.Count; d++) {
			// Values under 10 get a leading zero, so 8 becomes "08 /100 Completed".
			// Progress_Level_text needs at least seven entries.
			if (Progress_of_level [d] < 10) {
				Progress_Level_text [d].text = 0 + "" + Progress_of_level [d] + " /100 Completed";
			}
			else {
				Progress_Level_text [d].text = Progress_of_level [d] + " /100 Completed";
			}

		}
		// Progress Stop

		for (int world = 1; world <= 7; world++) {
			if (PlayerPrefs.GetInt ("World" + world) == 0) {
				All_World[world-1].GetComponent<Image>().sprite  = World_Locked;

			} 
			else {
			int current_level = PlayerPrefs.GetInt ("CurrentLevel" + world);
				// Levels before CurrentLevel count as completed. CurrentLevel 5 draws indexes 0 to
				// 3, which are levels 1 to 4.
				for (int l = 0; l < current_level - 1; l++) {
					SetStar (world, l);
				}
			}
		}

		for (int Counter = 1; Counter <= 7; Counter++) {
			int current_level = PlayerPrefs.GetInt ("CurrentLevel" + Counter);
			int temp_Sum = 0;
			if (current_level == 0) {
				Star_Counter.Add (0);
			} else {
				for (int i = 0; i < current_level - 1; i++) {
				Debug.Log ("IJ--->" + Counter + (i + 1));
					// The key joins the world number, the 1-based level number and "starIS". For
					// example, world 3 level 2 reads "32starIS", and a missing key adds 0.
					temp_Sum = temp_Sum + PlayerPrefs.GetInt ("" + Counter + (i + 1) + "starIS");
				}
				Star_Counter.Add (temp_Sum);
			}
		}

		// TotalStar is added onto its starting value. Counts under 10 are padded to two digits,
		// for example 7 becomes "07".
		for (int s = 0; s < Star_Counter.Count; s++) {
			TotalStar = TotalStar + Star_Counter[s];
				if (Star_Counter [s] < 10) {
					Star_Counter_Text [s].text = "0" + Star_Counter [s];
					Star_Counter_Individual [s].text = "0" + Star_Counter [s];
				} else {
					Star_Counter_Text [s].text = "" + Star_Counter [s];
					Star_Counter_Individual [s].text = "" + Star_Counter [s];
				}
			}
		GameTotalStar.text = "" + TotalStar;

	}
	
	
	public void LevelClick(int LvL_no)
	{
		// An interstitial is requested before every level load.
		AdmobController.instance.ShowInterstitial ();
		// Thresholds are checked from the highest down, so the first match picks the world. They
		// follow the range list in Start. For example, 60 is over 56, giving world 6 and in-world
		// level 60-56 = 4.
		if(LvL_no > 67)
		{
			DDOL.instance.CurrentLevel_World = (LvL_no-67);
			DDOL.instance.CurrentWorld = 7;
		}
		else if(LvL_no > 56)
		{
			DDOL.instance.CurrentLevel_World = (LvL_no-56);
			DDOL.instance.CurrentWorld = 6;
		}
		else if(LvL_no > 44)
		{
			DDOL.instance.CurrentLevel_World = (LvL_no-44);
			DDOL.instance.CurrentWorld = 5;
		}
		else if(LvL_no > 32)
		{
			DDOL.instance.CurrentLevel_World = (LvL_no-32);
			DDOL.instance.CurrentWorld = 4;
		}
		else if(LvL_no > 22)
		{
			DDOL.instance.CurrentLevel_World = (LvL_no-22);
			DDOL.instance.CurrentWorld = 3;
		}
		else if(LvL_no > 12)
		{
			DDOL.instance.CurrentLevel_World = (LvL_no-12);
			DDOL.instance.CurrentWorld = 2;
		}
		else
		{
			DDOL.instance.CurrentLevel_World = LvL_no;
			DDOL.instance.CurrentWorld = 1;
		}
		// CurrentLevel keeps the global number, while CurrentLevel_World holds the position inside
		// the world.
		DDOL.instance.CurrentLevel = LvL_no;
		SceneManager.LoadScene ("Main");
	}
	

	/// <summary>
	/// world is 1-based and level is a 0-based index into that world's done list. The saved star
	/// and time keys use level+1. Star values 1 to 3 switch on that many star children, and any
	/// other value leaves them unchanged.
	/// </summary>
	internal void SetStar (int world, int level) {
		Done_Level_Master[world-1][level].SetActive (true);
		int ShowThisLevel = (level + 1);
		int lastStar = PlayerPrefs.GetInt ("" + world + (ShowThisLevel) + "starIS");
		Debug.Log ("******---->" + lastStar);
		if (lastStar == 1) {
			Done_Level_Master[world-1][level].transform.Find ("star1").gameObject.SetActive (true);
			Done_Level_Master[world-1][level].transform.Find ("star2").gameObject.SetActive (false);
			Done_Level_Master[world-1][level].transform.Find ("star3").gameObject.SetActive (false);
		} else if (lastStar == 2) {
			Done_Level_Master[world-1][level].transform.Find ("star1").gameObject.SetActive (true);
			Done_Level_Master[world-1][level].transform.Find ("star2").gameObject.SetActive (true);
			Done_Level_Master[world-1][level].transform.Find ("star3").gameObject.SetActive (false);
		} else if (lastStar == 3) {
			Done_Level_Master[world-1][level].transform.Find ("star1").gameObject.SetActive (true);
			Done_Level_Master[world-1][level].transform.Find ("star2").gameObject.SetActive (true);
			Done_Level_Master[world-1][level].transform.Find ("star3").gameObject.SetActive (true);
		}

		// Shows the saved best time for this level from "<world><level>timeIS". GetString returns
		// an empty string if no time was stored.
		Done_Level_Master[world-1][level].transform.Find ("bestTime").GetComponent<Text>().text=""+PlayerPrefs.GetString ("" + world + (ShowThisLevel)+ "timeIS");
	}
}
