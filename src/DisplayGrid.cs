/*
 * Drives the current mode's per-document progress grid, with one part per document; the part list
 * grows from a prefab when it is too short. InitProgressBar rebuilds the grid and must run before
 * ShowFakeNoFake and UpdateUI, which index parts by document position. A part shows a stamp for a
 * fake document, a color for the result and an outline for the document in play.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayGrid : MonoBehaviour
{
    public List<GridPart> gridParts = new List<GridPart>();

    public GameObject fakeCheck_Prefab;
    public Transform parent;

    public void InitProgressBar()
    {
        // Every part is hidden and whitened first, so parts left over from a longer document list
        // stay hidden.
        foreach (var item in gridParts)
        {
            item.Hide();
            item.image.color = Color.white;
        }
        for (int i = 0; i < ModeManager.Instance.CurrentMode.currentDocuments.Count; i++)
        {
            var doc = ModeManager.Instance.CurrentMode.currentDocuments[i];

            GridPart grid;
            if (i >= gridParts.Count)
            {
                GameObject go = Instantiate(fakeCheck_Prefab, parent);
                gridParts.Add(go.GetComponent<GridPart>());
            }
            grid = gridParts[i];

            grid.FadeIn();
            grid.HideOutline();

            // In TrueFalse no stamp is shown here; the results screen later stamps the player's
            // own choices.
            if(ModeManager.Instance.CurrentMode.mode != Mode.TrueFalse)
            {
                if (doc.fake)
                {
                    grid.ShowStamp();
                }
                else
                {
                    grid.HideStamp();
                }
            }
            else
            {
                grid.HideStamp();
            }
        }
    }
    public void ShowFakeNoFake()
    {
        for (int i = 0; i < ModeManager.Instance.CurrentMode.currentDocuments.Count; i++)
        {
            var doc = ModeManager.Instance.CurrentMode.currentDocuments[i];

            if (doc.fake)
            {
                gridParts[i].ShowStamp();
            }
            else
            {
                gridParts[i].HideStamp();
            }
        }
    }
    public void UpdateUI()
    {
        foreach (var item in gridParts)
        {
            item.HideOutline();
        }
        // Only the current document's part keeps an outline.
        gridParts[ModeManager.Instance.CurrentMode.documentIndex].ShowOutline();
    }
}
