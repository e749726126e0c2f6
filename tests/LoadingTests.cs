/*
 * Feeds the document loader a small sheet and checks the documents, chapters, elements and
 * categories it builds. The sheet holds several cases the reader must handle: quoted cells with a
 * comma or a line break, THEME rows between documents, and a row with no document name that adds
 * an element to the document above it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LoadingTests
{
    const string Sheet =
        "Document,Image,Masque,Couleur,Hexa,Mode 2,Mode 3,Définition,Fiabilité,Remarque,M1,M2,M3\n" +
        "Avant,a,a_m,Rouge,#FF0000,Source,,Qui l'a écrit ?,Fiable,,x,,\n" +
        "THEME 1,,,,,,,,,,,,\n" +
        "\"Doc, un\",b,b_m,Bleu,#0000FF,Source,Auteur,\"Nommé, ou non ?\",fiable,,,x,x\n" +
        ",,,Vert,#00FF00,Date,,,,,,,\n" +
        "THEME 2,,,,,,,,,,,,\n" +
        "Deux,c,c_m,Jaune,#FFFF00,,Ton,\"Peur\net colère\",Fiable,,x,,x\n";

    [Fact]
    public void TheSheetGivesDocumentsChaptersElementsAndCategories()
    {
        // The lists asserted below must hold only this sheet's rows, so Reset has to come first.
        Play.Reset();
        DocumentLoader loader = new GameObject("Loader").AddComponent<DocumentLoader>();
        loader.targetAsset = new TextAsset { name = "Sheet", text = Sheet };
        // One frame runs the loader's start-up, which reads targetAsset.
        Engine.Frame(0.1f);

        // The quoted cell keeps its comma, because fgCSVReader leaves the parsing to CsvHelper.
        Assert.Equal(new[] { "Avant", "Doc, un", "Deux" }, Document.documents.Select(x => x.name));
        // Rows before the first THEME row belong to no chapter; each THEME row opens the next.
        Assert.Equal(new[] { -1, 0, 1 }, Document.documents.Select(x => x.chapter));
        // Only the exact cell "Fiable" makes a document reliable.
        Assert.Equal(new[] { false, true, false }, Document.documents.Select(x => x.fake));
        // The M1, M2 and M3 cells on this row are empty, x and x, which gives false, true and
        // true.
        Assert.Equal(new[] { false, true, true }, Document.documents[1].presentInModes);
        Assert.Equal("b", Document.documents[1].base_FileName);
        Assert.Equal("b_m", Document.documents[1].mask_FileName);

        // The Vert row has an empty Document cell, so it becomes the second element of Doc, un.
        DocumentElement[] elements = Document.documents[1].documentElements.ToArray();
        Assert.Equal(new[] { "Bleu", "Vert" }, elements.Select(x => x.color_Name));
        Assert.Equal(new[] { "Source", "Date" }, elements.Select(x => x.categoryName_Mode2));
        Assert.Equal("Auteur", elements[0].categoryName_Mode3);

        // The first definition seen for a name is kept; a row's definition serves both its categories.
        Assert.Equal(new[] { "Source", "Auteur", "Date", "Ton" }, Category.categories.Select(x => x.name));
        // Date's row has no definition, hence null, and the quoted line break survives into Ton's
        // definition.
        Assert.Equal(new[] { "Qui l'a écrit ?", "Nommé, ou non ?", null, "Peur\net colère" }, Category.categories.Select(x => x.definition));
        Assert.Equal(new[] { Mode.FirstEvidence, Mode.MultipleEvidences, Mode.FirstEvidence, Mode.MultipleEvidences }, Category.categories.Select(x => x.mode));
    }
}
