/*
 * Builds the card layout for the current level. Start takes the level number from DDOL and
 * shuffles every level's position list. It then places cards at the selected level's positions on
 * the first layer. Levels above 3 add a second layer and levels above 13 a third, each after a
 * fresh shuffle. Cards are placed in pairs that share one random sprite; each card is named by its
 * position index and tagged with its sprite name, and its position is recorded in the matching
 * Parent*_Temp list. Finally Start calls Check_GameComplete, which reads those lists by card name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DeckObject : MonoBehaviour
{
    public static DeckObject instance;

    [System.Serializable]
    public class DeckHandler
    {
        public int levelNumber;
        public List<Vector3> deckPositions = new List<Vector3>();
    }

    [Header("Levels Data")]
    public GameObject deckPrefabs;
    public Transform levelsParent;
    public Transform levelsParent_2_Layer;
    public Transform levelsParent_3_Layer;
    int deckEmoji;

    /// <summary>
    /// A 1-based level number, so selectedLevel - 1 indexes allLevels.
    /// </summary>
    public int selectedLevel;

    [Header("Select Level (For Test Purpose Only)")]
    int SelectedLevelDeckCounter;
    

    [Header("Current Level Cards Positions")]
    public List<Vector3> Parent1_Temp = new List<Vector3>();
    public List<Vector3> Parent2_Temp = new List<Vector3>();
    public List<Vector3> Parent3_Temp = new List<Vector3>();

    public List<DeckHandler> allLevels = new List<DeckHandler>();
    public List<GameObject> instantiatedDecks = new List<GameObject>();
    public List<Sprite> deckEmojiSprite = new List<Sprite>();

    public List<GameObject> MergeTemp = new List<GameObject>();

    void Awake()
    {
        instance = this;
    }

    void Start()
    { 
        selectedLevel = DDOL.instance.CurrentLevel;
        MoveMathcedCard.instance.UndoButton.interactable = false;
        // Shuffles every level's list in place, so card placement differs on each play.
        Shuffle();

        for (int i = 0; i < allLevels.Count; i++)
        {
            // A reference comparison that matches at i = selectedLevel - 1; level 4 selects index
            // 3. A selectedLevel of 0 or above Count makes the index throw.
            if (allLevels[i] == allLevels[selectedLevel - 1])
            {
                Debug.Log("<color> Level is => </color>" + (i + 1));

                // Each pass assigns the same value, so the counter ends up as the selected level's
                // position count.
                foreach (DeckHandler item in allLevels)
                {
                    SelectedLevelDeckCounter = allLevels[i].deckPositions.Count;
                }

                Debug.Log("<color> SelectedLevelDeckCounter => </color>" + SelectedLevelDeckCounter);

                GenerateLevels(i, SelectedLevelDeckCounter);
            }
        }

        // Levels 4 and up get a second layer and levels 14 and up a third. Each layer reuses the
        // same positions after a new shuffle, so the pairs differ between layers.
        if (DDOL.instance.CurrentLevel > 3)
        {
            Shuffle();

            for (int i = 0; i < allLevels.Count; i++)
            {
                if (allLevels[i] == allLevels[selectedLevel - 1])
                {
                    Debug.Log("<color> Level is => </color>" + (i + 1));

                    foreach (DeckHandler item in allLevels)
                    {
                        SelectedLevelDeckCounter = allLevels[i].deckPositions.Count;
                    }

                    Debug.Log("<color> SelectedLevelDeckCounter => </color>" + SelectedLevelDeckCounter);

                    GenerateLevels_On_Second_Layer(i, SelectedLevelDeckCounter);
                }
            }

            if (DDOL.instance.CurrentLevel > 13)
            {
                Shuffle();

                for (int i = 0; i < allLevels.Count; i++)
                {
                    if (allLevels[i] == allLevels[selectedLevel - 1])
                    {
                        foreach (DeckHandler item in allLevels)
                        {
                            SelectedLevelDeckCounter = allLevels[i].deckPositions.Count;
                        }

                        GenerateLevels_On_Third_Layer(i, SelectedLevelDeckCounter);
                    }
                }
            }
        }
        // Runs only after every layer is built, since Check_Available_cards reads the Parent*_Temp
        // lists.
        Check_GameComplete.instance.Check_Available_cards();
    }

    void GenerateLevels(int arrayIndex, int lengthOfDeck)
    {
        // The extra i++ makes the loop step by two, so positions 0 and 1 share a sprite, then 2
        // and 3, and so on. With 5 positions, the last pass places card 4, i becomes 5, and the
        // second card is skipped, leaving one card without a partner.
        for (int i = 0; i < allLevels[arrayIndex].deckPositions.Count; i++)
        {
            deckEmoji = Random.Range(0, deckEmojiSprite.Count);
            InstantiateDeck(deckPrefabs, levelsParent, allLevels[arrayIndex].deckPositions[i], transform.rotation, deckEmoji, i);
            // Added in index order, so Parent1_Temp[i] equals shuffled position i.
            Parent1_Temp.Add(allLevels[arrayIndex].deckPositions[i]);
            i++;
            if (i != lengthOfDeck)
            {
                InstantiateDeck(deckPrefabs, levelsParent, allLevels[arrayIndex].deckPositions[i], transform.rotation, deckEmoji, i);
                Parent1_Temp.Add(allLevels[arrayIndex].deckPositions[i]);
            }
        }
    }

    void GenerateLevels_On_Second_Layer(int arrayIndex, int lengthOfDeck)
    {
        // Same pairing as GenerateLevels, but under levelsParent_2_Layer and recorded in
        // Parent2_Temp.
        for (int i = 0; i < allLevels[arrayIndex].deckPositions.Count; i++)
        {
            deckEmoji = Random.Range(0, deckEmojiSprite.Count);
            InstantiateDeck(deckPrefabs, levelsParent_2_Layer, allLevels[arrayIndex].deckPositions[i], transform.rotation, deckEmoji, i);
            Parent2_Temp.Add(allLevels[arrayIndex].deckPositions[i]);
            i++;
            if (i != lengthOfDeck)
            {
                InstantiateDeck(deckPrefabs, levelsParent_2_Layer, allLevels[arrayIndex].deckPositions[i], transform.rotation, deckEmoji, i);
                Parent2_Temp.Add(allLevels[arrayIndex].deckPositions[i]);
            }
        }
    }

    void GenerateLevels_On_Third_Layer(int arrayIndex, int lengthOfDeck)
    {
        // Same pairing again, for the third layer and Parent3_Temp.
        for (int i = 0; i < allLevels[arrayIndex].deckPositions.Count; i++)
        {
            deckEmoji = Random.Range(0, deckEmojiSprite.Count);
            InstantiateDeck(deckPrefabs, levelsParent_3_Layer, allLevels[arrayIndex].deckPositions[i], transform.rotation, deckEmoji, i);
            Parent3_Temp.Add(allLevels[arrayIndex].deckPositions[i]);
            i++;
            if (i != lengthOfDeck)
            {
                InstantiateDeck(deckPrefabs, levelsParent_3_Layer, allLevels[arrayIndex].deckPositions[i], transform.rotation, deckEmoji, i);
                Parent3_Temp.Add(allLevels[arrayIndex].deckPositions[i]);
            }
        }
    }

    void InstantiateDeck(GameObject prefab, Transform parent, Vector3 position, Quaternion rotation, int emojiIndex, int positionIndex)
    {
        var obj = Instantiate(prefab, position, rotation);
        // Passing false keeps the position values as local ones, so each position becomes an
        // offset from the layer parent.
        obj.transform.SetParent(parent, false);
        obj.GetComponent<Image>().sprite = deckEmojiSprite[emojiIndex];
        // The position index as a name is what Check_GameComplete parses to find the card's
        // position.
        obj.name = positionIndex.ToString();
        // Both cards of a pair share this tag. Unity requires every tag to exist in the Tag
        // Manager, so each sprite name must be defined there as a tag.
        obj.tag = obj.GetComponent<Image>().sprite.name;
        instantiatedDecks.Add(obj);
    }

    public void Shuffle()
    {
        foreach (DeckHandler item in allLevels)
        {
            for (int i = 0; i < item.deckPositions.Count; i++)
            {
                // Each index swaps with a random index drawn from the whole list, including
                // itself.
                int randomIndex = Random.Range(0, item.deckPositions.Count);
                Vector3 temp = item.deckPositions[randomIndex];
                item.deckPositions[randomIndex] = item.deckPositions[i];
                item.deckPositions[i] = temp;
            }
        }
    }
}
