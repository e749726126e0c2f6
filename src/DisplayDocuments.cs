/*
 * Fills the menu with one entry per loaded document, reusing entries already in the list in order
 * and instantiating extra ones under this transform.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayDocuments : MonoBehaviour
{
    public DisplayDocument_Menu prefab;

    public List<DisplayDocument_Menu> displayDocuments = new List<DisplayDocument_Menu>();

    /// <summary>
    /// Runs in Start, after the scene's Awake calls, so the loader's Awake has already filled
    /// Document.documents.
    /// </summary>
    private void Start()
    {
        for (int i = 0; i < Document.documents.Count; i++)
        {
            var doc = Document.documents[i];

            DisplayDocument_Menu currentDisplay;
            if (i >= displayDocuments.Count)
            {
                currentDisplay = Instantiate(prefab, transform);
            }
            else
            {
                currentDisplay = displayDocuments[i];
            }
            currentDisplay.Display(doc);
        }
    }
}
