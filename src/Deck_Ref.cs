using UnityEngine;

/// <summary>
/// Only holds an Inspector reference to a DeckObject and has no behaviour.
/// </summary>
public class Deck_Ref : MonoBehaviour
{
    public DeckObject deck_Object;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
