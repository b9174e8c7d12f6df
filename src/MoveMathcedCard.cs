/*
 * Animates matched card pairs in a Unity card game: each picked card flies to a midpoint and joins
 * a history list, then the pair rises to fixed targets under JOB_DONE_CARDS, and undo sends the
 * newest two history entries back toward deck positions. GoTo_Middle_1 disables the buttons and
 * GoTo_Middle_2 starts the merge, which reads DeckObject's MergeTemp and starts StartMove or
 * StartMove_2. Those coroutines re-enable the buttons, clear and recompute Check_GameComplete's
 * per-layer lists, and empty MergeTemp. Shuffling trades card positions within each of those
 * layers, and hints blink a neighbouring same-tag pair and spend a counter kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;

public class MoveMathcedCard : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach this component through it once Awake has run.
    /// </summary>
    public static MoveMathcedCard instance;
    /// <summary>
    /// Local end position of the first card in a merged pair; its z is also reused as the depth
    /// during undo.
    /// </summary>
    public Vector3 targetPos;
    public Vector3 targetPos2;
    /// <summary>
    /// Local positions where picked cards wait: GoTo_Middle_1 uses midPoint_1 and GoTo_Middle_2
    /// uses midPoint_2.
    /// </summary>
    public Vector3 midPoint_1;
    public Vector3 midPoint_2;
    /// <summary>
    /// Deck positions of MergeTemp entries 0 and 1 at the latest merge; undo flies cards back to
    /// these, so only the latest merge's positions are available.
    /// </summary>
    public Vector3 obj1_pos, obj2_pos;
    /// <summary>
    /// Chooses which merge path runs next, and each merge flips it. Pairs therefore alternate
    /// between the mergeCard1/mergeCard2 slots and the mergeCard3/mergeCard4 slots, so one pair's
    /// animation cannot null out the other pair's references.
    /// </summary>
    public bool isProgress = true;
    public Button UndoButton;
    public Button SuffleButton;
    public Button HintButton;
    public GameObject particleMerge;
    public GameObject GreenparticleMerge;
    public GameObject Protector;
    /// <summary>
    /// Cards are appended as they reach a midpoint, two per pair; undo takes the newest two off the
    /// end.
    /// </summary>
    public List<GameObject> All_Matched_Card_History = new List<GameObject>();
    public GameObject JOB_DONE_CARDS;
    public Text HintCounter;
    /// <summary>
    /// Remaining hints, loaded from and saved to the PlayerPrefs key "HintCounter".
    /// </summary>
    public int hint = 0;

    private void Awake()
    {
        instance = this;
    }

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key has never been written, so a fresh install
        // starts with no hints.
        hint = PlayerPrefs.GetInt("HintCounter");
        HintCounter.text = hint.ToString();
    }

    /// <summary>
    /// mergeCard1/2 and mergeCard3/4 hold the pair of the two alternating merge paths; g1 and g2
    /// are the cards being undone, set and cleared by undoBtn.
    /// </summary>
    public GameObject mergeCard1, mergeCard2,mergeCard3,mergeCard4,g1,g2;

    public IEnumerator GoTo_Middle_1(GameObject g)
    {
        // These three buttons stay disabled until StartMove or StartMove_2 finishes; nothing else
        // in this class turns Suffle or Hint back on after this line except the hint paths.
        SuffleButton.interactable = false;
        HintButton.interactable = false;
        UndoButton.interactable = false;
        g.transform.SetAsLastSibling();

        // Two-key curves with zero tangents ease in and out, and evaluation outside the key range
        // holds the edge value. x stays at the start until progress passes 0.1 while y starts
        // moving at once, so the card travels on a curved path and settles at progress 0.5.
        AnimationCurve curveX = new AnimationCurve(
            new Keyframe(0.1f, g.transform.localPosition.x),
            new Keyframe(0.5f, midPoint_1.x));
        AnimationCurve curveY = new AnimationCurve(
           new Keyframe(-0.1f, g.transform.localPosition.y),
           new Keyframe(0.5f, midPoint_1.y));

        float startTime_g1 = Time.time;

        // Progress grows by speed per second. At speed 0.5 the card arrives after 1 s and the loop
        // ends after 2 s; at 0.8 it arrives after 0.625 s and ends after 1.25 s.
        float speed_g1 = UnityEngine.Random.Range(0.5f, 0.8f);
        float distCovered_g1 = 0;
        while (distCovered_g1 < 1f)
        {
            distCovered_g1 = (Time.time - startTime_g1) * speed_g1;
            // z is fixed at 40 for the whole flight rather than taken from midPoint_1.
            g.transform.localPosition = new Vector3(curveX.Evaluate(distCovered_g1),
                curveY.Evaluate(distCovered_g1),
                40f
                );

            yield return new WaitForEndOfFrame();
        }
        // The card joins the history only after its flight loop ends.
        All_Matched_Card_History.Add(g);
    }


    /// <summary>
    /// Same flight as GoTo_Middle_1 but to midPoint_2, and it leaves the buttons as they are; after
    /// the card lands it starts the merge.
    /// </summary>
    public IEnumerator GoTo_Middle_2(GameObject g)
    {
        g.transform.SetAsLastSibling();

        AnimationCurve curveX = new AnimationCurve(
            new Keyframe(0.1f, g.transform.localPosition.x),
            new Keyframe(0.5f, midPoint_2.x));
        AnimationCurve curveY = new AnimationCurve(
           new Keyframe(-0.1f, g.transform.localPosition.y),
           new Keyframe(0.5f, midPoint_2.y));

        float startTime_g1 = Time.time;

        float speed_g1 = UnityEngine.Random.Range(0.5f, 0.8f);
        float distCovered_g1 = 0;
        while (distCovered_g1 < 1f)
        {
            distCovered_g1 = (Time.time - startTime_g1) * speed_g1;
            g.transform.localPosition = new Vector3(curveX.Evaluate(distCovered_g1),
                curveY.Evaluate(distCovered_g1),
                40f
                );

            yield return new WaitForEndOfFrame();
        }
        All_Matched_Card_History.Add(g);


        // isProgress decides the merge path: true runs MergeTogether, which sets it false, so the
        // next pair runs MergeTogether_2, which sets it back to true.
        if (!isProgress)
        {
            MergeTogether_2();
        }
        else if (isProgress)
        {
            MergeTogether();
        }


    }

    /// <summary>
    /// Requires MergeTemp to hold at least two cards whose names parse as integers, as they index
    /// the level's deckPositions; a non-numeric name makes int.Parse throw.
    /// </summary>
    void MergeTogether()
    {
        if (isProgress)
        {
            isProgress = false;
            for (int j = 0; j < DeckObject.instance.MergeTemp.Count; j++)
            {
                // selectedLevel is 1-based here: level 1 reads allLevels[0].
                var n = int.Parse(DeckObject.instance.MergeTemp[j].name);
                if (j == 0)
                {
                    // Entry 0 gives obj1_pos and entry 1 gives obj2_pos, while the merged cards
                    // below are the last two entries; with exactly two entries they are the same
                    // cards.
                    obj1_pos = DeckObject.instance.allLevels[DeckObject.instance.selectedLevel - 1].deckPositions[n];
                }
                if (j == 1)
                {
                    obj2_pos = DeckObject.instance.allLevels[DeckObject.instance.selectedLevel - 1].deckPositions[n];
                }

                // Assigned on every pass with the same two values, so the result equals one
                // assignment after the loop.
                mergeCard1 = DeckObject.instance.MergeTemp[DeckObject.instance.MergeTemp.Count - 2];
                mergeCard2 = DeckObject.instance.MergeTemp[DeckObject.instance.MergeTemp.Count - 1];
            }


            StartCoroutine(Job_Done_Up_Down());
            // SetParent keeps the world position by default, so the card stays where it is on
            // screen and its localPosition is now in JOB_DONE_CARDS space, which StartMove's
            // curves start from.
            mergeCard1.transform.SetParent(JOB_DONE_CARDS.transform);
            mergeCard2.transform.SetParent(JOB_DONE_CARDS.transform);

            StartCoroutine(StartMove(mergeCard1 , mergeCard2));
        }
    }



    /// <summary>
    /// This is the counterpart of MergeTogether that uses the mergeCard3/mergeCard4 slots and
    /// resets isProgress to true. Unlike MergeTogether, it also plays the merge sound.
    /// </summary>
    void MergeTogether_2()
    {
        if (!isProgress)
        {
            isProgress = true;
            for (int j = 0; j < DeckObject.instance.MergeTemp.Count; j++)
            {
                var n = int.Parse(DeckObject.instance.MergeTemp[j].name);
                if (j == 0)
                {
                    obj1_pos = DeckObject.instance.allLevels[DeckObject.instance.selectedLevel - 1].deckPositions[n];
                }
                if (j == 1)
                {
                    obj2_pos = DeckObject.instance.allLevels[DeckObject.instance.selectedLevel - 1].deckPositions[n];
                }

                mergeCard3 = DeckObject.instance.MergeTemp[DeckObject.instance.MergeTemp.Count - 2];
                mergeCard4 = DeckObject.instance.MergeTemp[DeckObject.instance.MergeTemp.Count - 1];
            }


            SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.MergeCard);
            StartCoroutine(Job_Done_Up_Down());
            mergeCard3.transform.SetParent(JOB_DONE_CARDS.transform);
            mergeCard4.transform.SetParent(JOB_DONE_CARDS.transform);
            StartCoroutine(StartMove_2(mergeCard3,mergeCard4));
        }
    }

    

    /// <summary>
    /// Moves both cards to targetPos and targetPos2. With speed 1.0 to 1.2 they land after 0.42 to
    /// 0.5 s and the loop ends after 0.83 to 1 s; y keys at -0.01 make the vertical move begin at
    /// once.
    /// </summary>
    public IEnumerator StartMove(GameObject g1 , GameObject g2)
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.goUpside_Card);

        g1.transform.SetAsLastSibling();
        g2.transform.SetAsLastSibling();

        AnimationCurve curveX_g1 = new AnimationCurve(
            new Keyframe(0.1f, g1.transform.localPosition.x),
            new Keyframe(0.5f, targetPos.x));
        AnimationCurve curveY_g1 = new AnimationCurve(
            new Keyframe(-0.01f, g1.transform.localPosition.y),
            new Keyframe(0.5f, targetPos.y));

        AnimationCurve curveX_g2 = new AnimationCurve(
            new Keyframe(0.1f, g2.transform.localPosition.x),
            new Keyframe(0.5f, targetPos2.x));
        AnimationCurve curveY_g2 = new AnimationCurve(
            new Keyframe(-0.01f, g2.transform.localPosition.y),
            new Keyframe(0.5f, targetPos2.y));

        float startTime = Time.time;

        float speed = UnityEngine.Random.Range(1.0f, 1.2f);
        float distCovered = 0;
        while (distCovered < 1f)
        {
            distCovered = (Time.time - startTime) * speed;
            g1.transform.localPosition = new Vector3(curveX_g1.Evaluate(distCovered),
                curveY_g1.Evaluate(distCovered),
                targetPos.z
                );

            g2.transform.localPosition = new Vector3(curveX_g2.Evaluate(distCovered),
                curveY_g2.Evaluate(distCovered),
                targetPos2.z
                );
            yield return new WaitForEndOfFrame();
        }

        // isProgress is read when the flight ends. If no merge started meanwhile, MergeTogether
        // has left it false, so this clears mergeCard1/2; after MergeTogether_2 it is true and
        // mergeCard3/4 are cleared.
        if (isProgress)
        {
            mergeCard3 = null;
            mergeCard4 = null;
        
        
        }
        else
        {
            mergeCard1 = null;
            mergeCard2 = null;
        }
        SuffleButton.interactable = true;
        HintButton.interactable = true;
        UndoButton.interactable = true;

        // All six layer lists are emptied before Check_Available_cards runs; shuffling and hints
        // read these lists afterwards.
        Check_GameComplete.instance.All_Available_Cards_on_layer_1.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_2.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_3.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION.Clear();

        Check_GameComplete.instance.Check_Available_cards();

        // This clears MergeTemp so that the next pick starts from an empty pair. StartMove_2
        // below does the same.
        DeckObject.instance.MergeTemp.Clear();
    }
   /// <summary>
   /// Its body matches StartMove step for step; MergeTogether_2 starts this one and MergeTogether
   /// starts the other.
   /// </summary>
   public IEnumerator StartMove_2(GameObject g1, GameObject g2)
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.goUpside_Card);
        g1.transform.SetAsLastSibling();
        g2.transform.SetAsLastSibling();

        AnimationCurve curveX_g1 = new AnimationCurve(
            new Keyframe(0.1f, g1.transform.localPosition.x),
            new Keyframe(0.5f, targetPos.x));
        AnimationCurve curveY_g1 = new AnimationCurve(
            new Keyframe(-0.01f, g1.transform.localPosition.y),
            new Keyframe(0.5f, targetPos.y));

        AnimationCurve curveX_g2 = new AnimationCurve(
            new Keyframe(0.1f, g2.transform.localPosition.x),
            new Keyframe(0.5f, targetPos2.x));
        AnimationCurve curveY_g2 = new AnimationCurve(
            new Keyframe(-0.01f, g2.transform.localPosition.y),
            new Keyframe(0.5f, targetPos2.y));

        float startTime = Time.time;

        float speed = UnityEngine.Random.Range(1.0f, 1.2f);
        float distCovered = 0;
        while (distCovered < 1f)
        {
            distCovered = (Time.time - startTime) * speed;
            g1.transform.localPosition = new Vector3(curveX_g1.Evaluate(distCovered),
                curveY_g1.Evaluate(distCovered),
                targetPos.z
                );

            g2.transform.localPosition = new Vector3(curveX_g2.Evaluate(distCovered),
                curveY_g2.Evaluate(distCovered),
                targetPos2.z
                );
            yield return new WaitForEndOfFrame();
        }

        if (isProgress)
        {
            mergeCard3 = null;
            mergeCard4 = null;


        }
        else
        {
            mergeCard1 = null;
            mergeCard2 = null;
        }
        SuffleButton.interactable = true;
        HintButton.interactable = true;
        UndoButton.interactable = true;

        Check_GameComplete.instance.All_Available_Cards_on_layer_1.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_2.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_3.Clear();
        Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION.Clear();

        Check_GameComplete.instance.Check_Available_cards();

        DeckObject.instance.MergeTemp.Clear();
    }


    /// <summary>
    /// Tweens the finished-cards container to local y 645 over 2 s, waits those 2 s, then tweens it
    /// back to y 825 over 2 s.
    /// </summary>
    public IEnumerator Job_Done_Up_Down()
    {
        iTween.MoveTo(JOB_DONE_CARDS, iTween.Hash("y", 645, "islocal", true, "time", 2f));
        yield return new WaitForSeconds(2f);
        iTween.MoveTo(JOB_DONE_CARDS, iTween.Hash("y", 825, "islocal", true, "time", 2f));
    }


    /// <summary>
    /// Button entry point; the undo itself is a coroutine because the cards fly back over several
    /// frames.
    /// </summary>
    public void Undo_Button_Click()
    {
        StartCoroutine(undoBtn());
    }


    IEnumerator undoBtn()
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);

        // Example: with 4 entries, g1 is entry 3 and is removed, then entry 2 is now the last and
        // becomes g2, leaving 2 entries.
        int lastIndex = All_Matched_Card_History.Count;

        print(lastIndex);
        // In this class, UndoButton is set interactable again only at the end of StartMove or
        // StartMove_2, so one undo is allowed per finished merge.
        UndoButton.interactable = false;

        if (All_Matched_Card_History.Count != 0)
        {
            // g1 is the newest entry and flies to obj1_pos; g2 is the one before it and flies to
            // obj2_pos.
            g1 = All_Matched_Card_History[(lastIndex) - 1];
            All_Matched_Card_History.RemoveAt(lastIndex - 1);
            g2 = All_Matched_Card_History[(lastIndex) - 2];
            All_Matched_Card_History.RemoveAt(lastIndex-2);

        }

        g1.transform.SetAsLastSibling();
        g2.transform.SetAsLastSibling();
        // The parent depends on the level, as DeckObject deals the layers. Levels below 4 use
        // levelsParent, levels 4 to 13 use the 2-layer parent, and level 14 and above use the
        // 3-layer parent.
        if (DDOL.instance.CurrentLevel < 4)
        {
            g1.transform.SetParent(DeckObject.instance.levelsParent.transform);
            g2.transform.SetParent(DeckObject.instance.levelsParent.transform);
        }
        else if(DDOL.instance.CurrentLevel < 14)
        {
            g1.transform.SetParent(DeckObject.instance.levelsParent_2_Layer.transform);
            g2.transform.SetParent(DeckObject.instance.levelsParent_2_Layer.transform);
        }
        else
        {
            g1.transform.SetParent(DeckObject.instance.levelsParent_3_Layer.transform);
            g2.transform.SetParent(DeckObject.instance.levelsParent_3_Layer.transform);
        }

        // Curves start from each card's local position in its new parent, which SetParent computed
        // from its unchanged world position, and end at the latest merge's deck positions.
        AnimationCurve curveX_g1 = new AnimationCurve(
            new Keyframe(0.1f, g1.transform.localPosition.x),
            new Keyframe(0.5f, obj1_pos.x));

        AnimationCurve curveY_g1 = new AnimationCurve(
            new Keyframe(-0.01f, g1.transform.localPosition.y),
            new Keyframe(0.5f, obj1_pos.y));

        AnimationCurve curveX_g2 = new AnimationCurve(
            new Keyframe(0.1f, g2.transform.localPosition.x),
            new Keyframe(0.5f, obj2_pos.x));

        AnimationCurve curveY_g2 = new AnimationCurve(
            new Keyframe(-0.01f, g2.transform.localPosition.y),
            new Keyframe(0.5f, obj2_pos.y));

        float startTime = Time.time;

        // Speed 0.8 to 1.2 means the cards land after 0.42 to 0.625 s, and the loop ends after
        // 0.83 to 1.25 s.
        float speed = UnityEngine.Random.Range(0.8f, 1.2f);
        float distCovered = 0;
        while (distCovered < 1f)
        {
            distCovered = (Time.time - startTime) * speed;
            // Depth is taken from targetPos and targetPos2, not from the stored deck positions.
            g1.transform.localPosition = new Vector3(curveX_g1.Evaluate(distCovered),
                curveY_g1.Evaluate(distCovered),
                targetPos.z
                );

            g2.transform.localPosition = new Vector3(curveX_g2.Evaluate(distCovered),
                curveY_g2.Evaluate(distCovered),
                targetPos2.z
                );
            yield return new WaitForEndOfFrame();
        }

        // Clears the undo fields once the cards have landed.
        g1 = null;
        g2 = null;
    }


      /// <summary>
      /// Shows particleMerge 0.8 s after the call, plays it, and hides it again 0.3 s later.
      /// </summary>
      public IEnumerator Particle_of_MergingCard()
    {
        yield return new WaitForSeconds(0.8f);
        particleMerge.SetActive(true);
        particleMerge.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(0.3f);
        particleMerge.SetActive(false);
    }

      /// <summary>
      /// Shows GreenparticleMerge after 0.1 s, plays it, and hides it 1.8 s later.
      /// </summary>
      public IEnumerator Green_Particle_of_MergingCard()
    {
        yield return new WaitForSeconds(0.1f);
        GreenparticleMerge.SetActive(true);
        GreenparticleMerge.GetComponent<ParticleSystem>().Play();
        yield return new WaitForSeconds(1.8f);
        GreenparticleMerge.SetActive(false);
    }


    /// <summary>
    /// Shuffles each layer's position list and tweens every card to the position now at its own
    /// index over 1 s, so cards swap places only within their layer.
    /// </summary>
    public void Suffle_Available_Card()
    {
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);
        Shuffle_Parent_1_Pos();
        Shuffle_Parent_2_Pos();
        Shuffle_Parent_3_Pos();
        // Index j pairs card j with position j, so each POSITION list must be at least as long as
        // its card list.
        for (int j = 0; j < Check_GameComplete.instance.All_Available_Cards_on_layer_1.Count  ; j++)
        {
            iTween.MoveTo(Check_GameComplete.instance.All_Available_Cards_on_layer_1[j], iTween.Hash("position", Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION[j], "islocal", true, "time", 1f));
        }
        for (int j = 0; j < Check_GameComplete.instance.All_Available_Cards_on_layer_2.Count  ; j++)
        {
            iTween.MoveTo(Check_GameComplete.instance.All_Available_Cards_on_layer_2[j], iTween.Hash("position", Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION[j], "islocal", true, "time", 1f));
        }
        for (int j = 0; j < Check_GameComplete.instance.All_Available_Cards_on_layer_3.Count  ; j++)
        {
            iTween.MoveTo(Check_GameComplete.instance.All_Available_Cards_on_layer_3[j], iTween.Hash("position", Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION[j], "islocal", true, "time", 1f));
        }


    }

    /// <summary>
    /// The outer loop repeats a full random-swap pass once per element. It counts by index, as the
    /// swaps would invalidate a foreach enumerator over the list.
    /// </summary>
    public void Shuffle_Parent_1_Pos()
    {
        // For n positions this makes n passes of n random swaps. Example: 3 positions give 9
        // swaps, and an empty list does nothing.
        for (int v = 0; v < Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION.Count; v++)
        {

            for (int i = 0; i < Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION.Count; ++i)
            {
                int rnd = UnityEngine.Random.Range(0, Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION.Count);
                var temp = Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION[rnd];
                Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION[rnd] = Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION[i];
                Check_GameComplete.instance.All_Available_Cards_on_layer_1_POSITION[i] = temp;
            }
        }
    }

    /// <summary>
    /// Same shuffle as Shuffle_Parent_1_Pos, applied to the layer 2 positions.
    /// </summary>
    public void Shuffle_Parent_2_Pos()
    {
        for (int v = 0; v < Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION.Count; v++)
        {

            for (int i = 0; i < Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION.Count; ++i)
            {
                int rnd = UnityEngine.Random.Range(0, Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION.Count);
                var temp = Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION[rnd];
                Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION[rnd] = Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION[i];
                Check_GameComplete.instance.All_Available_Cards_on_layer_2_POSITION[i] = temp;
            }
        }
    }

    /// <summary>
    /// Same shuffle again, for the layer 3 positions.
    /// </summary>
    public void Shuffle_Parent_3_Pos()
    {
        for (int v = 0; v < Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION.Count; v++)
        {

            for (int i = 0; i < Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION.Count; ++i)
            {
                int rnd = UnityEngine.Random.Range(0, Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION.Count);
                var temp = Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION[rnd];
                Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION[rnd] = Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION[i];
                Check_GameComplete.instance.All_Available_Cards_on_layer_3_POSITION[i] = temp;
            }
        }
    }




    public void Hint_Click()
    {
        // Disabled here. ColorBlinking turns it back on when a pair was found, the no-pair path
        // below does so at once, and the purchase branch leaves it off.
        HintButton.interactable = false;
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.Button_click);

        if (hint >= 1)
        {

            // Integer Random.Range excludes its max, so the start is 0 to Count-2. Example: with 5
            // cards it is 0 to 3, and the pair at indices 3 and 4 is still reachable.
            int randomNumb = UnityEngine.Random.Range(0, Check_GameComplete.instance.All_Available_Cards_on_layer_3.Count - 1);
            bool blinked = false;




            // Only the first non-empty layer is searched, checking layer 3, then 2, then 1; a
            // lower layer is never tried when a higher one holds cards.
            if (Check_GameComplete.instance.All_Available_Cards_on_layer_3.Count != 0)
            {
                // The search only scans forward from the random start. If no adjacent same-tag
                // pair lies after it, nothing blinks, and the hint is kept below.
                for (int i = randomNumb; i < Check_GameComplete.instance.All_Available_Cards_on_layer_3.Count; i++)
                {
                    // The last index has no right-hand neighbour, so it is skipped.
                    if (i != Check_GameComplete.instance.All_Available_Cards_on_layer_3.Count - 1)
                    {


                        // Only list neighbours are compared. Example: tags A, B, B, C starting at
                        // 0 blink cards 1 and 2; starting at 2, B and C differ, index 3 is
                        // skipped, and nothing blinks.
                        if (Check_GameComplete.instance.All_Available_Cards_on_layer_3[i].tag == Check_GameComplete.instance.All_Available_Cards_on_layer_3[i + 1].tag)
                        {

                            GameObject g1 = Check_GameComplete.instance.All_Available_Cards_on_layer_3[i];
                            GameObject g2 = Check_GameComplete.instance.All_Available_Cards_on_layer_3[i + 1];
                            StartCoroutine(ColorBlinking(g1, g2));
                            blinked = true;
                            break;
                        }
                    }
                }

            }
            else if (Check_GameComplete.instance.All_Available_Cards_on_layer_2.Count != 0)
            {

                for (int i = randomNumb; i < Check_GameComplete.instance.All_Available_Cards_on_layer_2.Count; i++)
                {
                    if (i != Check_GameComplete.instance.All_Available_Cards_on_layer_2.Count - 1)
                    {


                        if (Check_GameComplete.instance.All_Available_Cards_on_layer_2[i].tag == Check_GameComplete.instance.All_Available_Cards_on_layer_2[i + 1].tag)
                        {

                            GameObject g1 = Check_GameComplete.instance.All_Available_Cards_on_layer_2[i];
                            GameObject g2 = Check_GameComplete.instance.All_Available_Cards_on_layer_2[i + 1];
                            StartCoroutine(ColorBlinking(g1, g2));
                            blinked = true;
                            break;
                        }
                    }
                }
            }
            else if (Check_GameComplete.instance.All_Available_Cards_on_layer_1.Count != 0)
            {
                for (int i = randomNumb; i < Check_GameComplete.instance.All_Available_Cards_on_layer_1.Count; i++)
                {
                    if (i != Check_GameComplete.instance.All_Available_Cards_on_layer_1.Count - 1)
                    {


                        if (Check_GameComplete.instance.All_Available_Cards_on_layer_1[i].tag == Check_GameComplete.instance.All_Available_Cards_on_layer_1[i + 1].tag)
                        {

                            GameObject g1 = Check_GameComplete.instance.All_Available_Cards_on_layer_1[i];
                            GameObject g2 = Check_GameComplete.instance.All_Available_Cards_on_layer_1[i + 1];
                            StartCoroutine(ColorBlinking(g1, g2));
                            blinked = true;
                            break;
                        }
                    }
                }
            }
            // With nothing blinking, the hint is not spent and the button comes back at once.
            if (!blinked)
            {
                HintButton.interactable = true;
                return;
            }
            // The saved value and the field are both reduced by one, so the stored count matches
            // the text shown.
            PlayerPrefs.SetInt("HintCounter" , hint - 1);
            hint--;
            HintCounter.text = hint.ToString();
        }
        else
        {
            // With no hints left, the purchase popup opens instead.
            PopUp_Handler.instance.Purchase_HInt();
        }
    }

    /// <summary>
    /// Tints both cards green, pulses them three times to scale 1.3 and back, with 0.2 s tweens
    /// inside 0.4 s waits, about 2.4 s in all, then sets them white and re-enables the hint button.
    /// </summary>
    IEnumerator ColorBlinking(GameObject g1 ,GameObject g2)
    {
        g1.GetComponent<Image>().color = Color.green;
        g2.GetComponent<Image>().color = Color.green;


        for(int i=0; i < 3; i++)
        {


            iTween.ScaleTo(g1, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.2f, "easetype", iTween.EaseType.easeInExpo));

            iTween.ScaleTo(g2, iTween.Hash("x", 1.3f, "y", 1.3f, "time", 0.2f, "easetype", iTween.EaseType.easeInExpo));
            yield return new WaitForSeconds(0.4f);
            iTween.ScaleTo(g1, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.easeInExpo));

            iTween.ScaleTo(g2, iTween.Hash("x", 1f, "y", 1f, "time", 0.2f, "easetype", iTween.EaseType.easeInExpo));
            yield return new WaitForSeconds(0.4f);
        }
        g1.GetComponent<Image>().color = Color.white;
        g2.GetComponent<Image>().color = Color.white;
        HintButton.interactable = true;
    }

}
