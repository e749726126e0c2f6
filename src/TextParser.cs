/*
 * Base loader that runs in Awake, so its data is in place before any Start. It hands the assigned
 * text asset's text to fgCSVReader with GetCell as the row callback, then calls the FinishLoading
 * hook.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextParser : MonoBehaviour
{
    string linkReplace = "export?format=csv";

    public string url;
    public Object targetAsset;

    void Awake()
    {
        Load();
    }
    public void Load()
    {
        fgCSVReader.LoadFromString((targetAsset as TextAsset).text, GetCell);
        FinishLoading();
    }

    public virtual void FinishLoading()
    {

    }

    public virtual void GetCell(int rowIndex, List<string> cells)
    {

    }
}
