/*
 * Turns each row of the document sheet into documents and elements. A row whose first cell starts
 * with THEME opens a new chapter. A row with a name starts a new document, and a row with an empty
 * first cell adds another element to the most recent document. Each element also registers its
 * category names for both evidence modes.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;

public class DocumentLoader : TextParser
{
    int chapter;

    public override void GetCell(int rowIndex, List<string> cells)
    {
        base.GetCell(rowIndex, cells);

        if (rowIndex < 1) // exclude header
            return;

        if (cells[0].StartsWith("THEME"))
        {
            chapter++;
            return;
        }


        Document document;
        if (!string.IsNullOrEmpty(cells[0]))
        {
            document = new Document();
            document.name = cells[0];
            document.base_FileName = cells[1];
            document.mask_FileName = cells[2];
            // chapter counts the THEME rows seen so far, so documents after the first THEME row
            // get chapter 0 and those after the second get chapter 1.
            document.chapter = chapter - 1;
            // Any ninth-column value other than exactly "Fiable" marks the document as fake.
            document.fake = cells[8] != "Fiable";
            document.presentInModes = new bool[3];
            document.presentInModes[0] = cells[10] == "x";
            document.presentInModes[1] = cells[11] == "x";
            document.presentInModes[2] = cells[12] == "x";
            // The sprites are loaded here only to log missing files early; the results are
            // discarded.
            document.GetBaseSprite();
            if(!document.IsPresentInMode(Mode.TrueFalse))
            {
                document.GetMaskSprite();
            }
            Document.documents.Add(document);
        }
        else
        {
            // Needs an earlier named row, since it takes the last document added.
            document = Document.documents[Document.documents.Count - 1];
        }

        DocumentElement documentElement = new DocumentElement();
        documentElement.color_Name = cells[3];
        documentElement.color_Hexa = cells[4];
        documentElement.categoryName_Mode2 = cells[5];
        documentElement.categoryName_Mode3 = cells[6];

        if(!string.IsNullOrEmpty(cells[5]))
        {
            Category.TryAddNewCategory(cells[5], Mode.FirstEvidence, cells[7]);
        }
        if(!string.IsNullOrEmpty(cells[6]))
        {
            // Both modes share the definition from the eighth column.
            Category.TryAddNewCategory(cells[6], Mode.MultipleEvidences, cells[7]);
        }

        document.documentElements.Add(documentElement);
    }
}
