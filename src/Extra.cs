using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The card's tap handler. A free card goes to the middle; a second card completes the pair only
/// with the same emoji (tag), and no card is taken while a pair is merging.
/// </summary>
public class Extra : MonoBehaviour, IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        var move = MoveMathcedCard.instance;
        var merge = DeckObject.instance.MergeTemp;
        if (move.All_Matched_Card_History.Contains(gameObject) || merge.Contains(gameObject) || merge.Count >= 2
            || (merge.Count == 1 && merge[0].tag != gameObject.tag))
        {
            return;
        }

        move.GetComponent<Selected_Card>().setSelected(this);
        SoundController.Instance.GetComponent<AudioSource>().PlayOneShot(SoundController.Instance.click_Card);
        merge.Add(gameObject);
        if (merge.Count == 1)
        {
            move.StartCoroutine(move.GoTo_Middle_1(gameObject));
        }
        else
        {
            move.StartCoroutine(move.GoTo_Middle_2(gameObject));
            move.StartCoroutine(move.Particle_of_MergingCard());
            move.StartCoroutine(move.Green_Particle_of_MergingCard());
        }
    }
}
