/*
 * One playable document read from the sheet: its image file names, chapter, whether it is fake,
 * which modes it appears in, and its clickable elements. The static documents list holds every
 * loaded document in sheet order, and the modes filter it. Sprites load from Resources on request;
 * a missing file logs an error and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class Document
{
    public string name;
    public string base_FileName;
    public string mask_FileName;

    public int chapter;
    public bool fake;
    public bool[] presentInModes;

    

    /// <summary>
    /// Starts true and is reset to true each time the document is shown; a wrong element click
    /// clears it.
    /// </summary>
    public bool fullCorrect = true;
    public bool IsPresentInMode(Mode mode)
    {
        // The loader creates this array with three entries, one from each of the sheet's three
        // mode columns.
        return presentInModes[(int)mode];
    }

    public List<DocumentElement> documentElements = new List<DocumentElement>();

    public static List<Document> documents = new List<Document>();

    public Sprite GetBaseSprite()
    {
        var sprite = Resources.Load<Sprite>("Images/Bases/" + base_FileName);
        if (sprite == null)
        {
            Debug.LogError("couldn't find base sprite for " + base_FileName);
        }
        return sprite;
    }
    public Sprite GetMaskSprite()
    {
        var sprite = Resources.Load<Sprite>("Images/Masks/" + mask_FileName);
        if (sprite == null)
        {
            Debug.LogError("couldn't find mask sprite for " + base_FileName);
        }
        return sprite;
    }
}
[System.Serializable]
public class DocumentElement
{
    public string color_Name;
    public string color_Hexa;

    public string categoryName_Mode2;
    public string categoryName_Mode3;

    public string associatedText;
}
