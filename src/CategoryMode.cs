/*
 * Runs a find-the-elements round on each document. The document's elements are grouped by their
 * category name for the current mode, and categories are asked one at a time. The player must
 * click every element of the current category before the next one comes up. ShowCurrentDocument
 * rebuilds this list, FoundElement counts finds and scores them, and NextCategory advances until
 * the last category locks input and schedules the next document. A category's definition panel
 * appears the first time that category is asked, pausing the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CategoryMode : ModeBehavior
{
    public Text uiText_CurrentCategory;
    public Text uiText_Feedback;

    /// <summary>
    /// Finds in the current category so far; compared against that category's amount.
    /// </summary>
    public int currentCategoryCount;
    public Displayable feedback_Group;
    /// <summary>
    /// Position in currentCategories; reaching its Count means every category of the document is
    /// done.
    /// </summary>
    public int categoryIndex;
    public List<Category> currentCategories = new List<Category>();

    public Text uiText_categoryCount;


    public override void StartMode()
    {
        base.StartMode();

        // Shows each document's fake stamp on the progress grid from the start of this mode.
        MainCanvas.Instance.displayGrid.ShowFakeNoFake();
    }
    public override void ShowCurrentDocument()
    {
        base.ShowCurrentDocument();

        ZoneGenerator.Instance.SeparateZones(currentDocuments[documentIndex]);
        InitCategories();

        feedback_Group.FadeIn();
        UpdateUI();
    }
    void CheckForDefinition()
    {
        // Definitions show once per category for the whole session, because the flag lives on the
        // shared registry entry rather than on this mode.
        if (!currentCategory.showedDefinition)
        {
            if (string.IsNullOrEmpty(currentCategory.definition))
            {
                Debug.LogError("no category definition for " + currentCategory.name);
                return;
            }
            currentCategory.showedDefinition = true;

            MainCanvas.Instance.definition_Title.text = currentCategory.name;
            MainCanvas.Instance.definition_Description.text = currentCategory.definition;

            MainCanvas.Instance.definition_Displayable.FadeIn();
            // The timer is stopped and reset while the definition is read;
            // MainCanvas.HideDefinition starts it again.
            Timer.Instance.StopTimer();
            Timer.Instance.ResetTimer();
        }
    }
    void InitCategories()
    {
        // reset amount
        foreach (var category in Category.categories)
        {
            // Amounts are per document, so every registry entry is zeroed before GetCategories
            // counts this document's elements.
            category.amount = 0;
        }

        GetCategories();

        categoryIndex = 0;
        currentCategoryCount = 0;

        uiText_Feedback.text = "";

        // A document with nothing to find in this mode is done at once, as after its last
        // category.
        if (currentCategories.Count == 0)
        {
            locked = true;
            InvokeGoToNextDocument();
            return;
        }
        UpdateCategory();
    }
    void GetCategories()
    {
        currentCategories.Clear();
        foreach (var item in currentDocuments[documentIndex].documentElements)
        {
            // FirstEvidence reads the first category column; any other mode reads the second.
            string cat_name = ModeManager.Instance.CurrentMode.mode == Mode.FirstEvidence ? item.categoryName_Mode2 : item.categoryName_Mode3;
            if (!string.IsNullOrEmpty(cat_name))
            {
                // Names missing from the registry are skipped, so such elements are never asked
                // for. Example: elements tagged A, A, B give currentCategories [A, B] with
                // A.amount 2 and B.amount 1.
                var existingCategory = Category.categories.Find(x => x.name == cat_name);
                if (existingCategory != null)
                {
                    existingCategory.amount++;
                    // Each category is asked once, for all of its elements.
                    if (!currentCategories.Contains(existingCategory))
                        currentCategories.Add(existingCategory);
                }
            }
        }
        if(currentCategories.Count == 0)
        {
            Debug.LogError("no categories for document : " + currentDocuments[documentIndex].base_FileName);
        }
    }
    public override void FoundElement()
    {
        base.FoundElement();

        currentCategoryCount++;
        // Each find earns 10 plus the timer's extra, and the timer restarts for the next element.
        ScoreManager.Instance.AddScore(10 + Timer.Instance.GetExtraScore());
        Timer.Instance.ResetTimer();

        UpdateCount();

        // Example: with A.amount 2, the second find of A brings the count to 2 and moves on to B.
        if (currentCategoryCount == currentCategory.amount)
        {
            
            Tween.Bounce(uiText_CurrentCategory.rectTransform);

            NextCategory();
        }
    }
    public void NextCategory()
    {
        currentCategoryCount = 0;

        categoryIndex++;
        // Example: with two categories, the index reaching 2 ends the document; locked makes
        // element clicks be ignored until GoToNextDocument clears it.
        if (categoryIndex == currentCategories.Count)
        {
            locked = true;
            feedback_Group.FadeOut();
            InvokeGoToNextDocument();
            return;
        }
        UpdateCategory();
    }
    void UpdateCategory()
    {
        currentCategory = currentCategories[categoryIndex];
        uiText_CurrentCategory.text = currentCategory.name;
        UpdateCount();
        CheckForDefinition();
    }
    void UpdateCount()
    {
        uiText_categoryCount.text = currentCategoryCount.ToString() + " / " + currentCategory.amount.ToString();
    }
    public override void DisplayFeedback(string str)
    {
        base.DisplayFeedback(str);

        uiText_Feedback.text = str;
    }
}
