/*
 * Holds the Extra last passed to setSelected and returns it from getSelected.
 */
using UnityEngine;

public class Selected_Card : MonoBehaviour 
{
    public Extra clickedCard ;

	public void setSelected (Extra clickedOn)
    {
        clickedCard = clickedOn;
    }
    public Extra getSelected()
    {
        return clickedCard ;
    }
}
