/*
 * One progress-grid cell: its image color shows the result, its outline marks the document in
 * play, and its stamp object marks a fake document.
 */
using UnityEngine;
using UnityEngine.UI;

public class GridPart : Displayable
{
    public Image image;
    public Outline outline;
    public GameObject stamp_Obj;

    public void ShowStamp()
    {
        stamp_Obj.SetActive(true);
    }
    public void HideStamp()
    {
        stamp_Obj.SetActive(false);
    }
    public void ShowOutline()
    {
        outline.enabled = true;
    }
    public void HideOutline()
    {
        outline.enabled = false;
    }
}
