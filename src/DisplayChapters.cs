/*
 * Each time this component is enabled, walks the loaded document list; it holds a chapter prefab
 * and a list of chapter entries.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DisplayChapters : MonoBehaviour
{
    public DisplayChapter prefab;

    public List<DisplayChapter> displayChapters = new List<DisplayChapter>();

    private void OnEnable()
    {
        for (int i = 0; i < Document.documents.Count; i++)
        {
            var doc = Document.documents[i];
        }
    }
}
