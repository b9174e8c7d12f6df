using UnityEngine;

/// <summary>
/// Keeps only the most recent card passed to setSelected.
/// </summary>
public class Selected_Card : MonoBehaviour 
{
    public Extra clickedCube ;

	public void setSelected (Extra clickedOn)
    {
        clickedCube = clickedOn;
    }
    public Extra getSelected()
    {
        return clickedCube ;
    }
}
