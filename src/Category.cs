/*
 * Keeps one shared, static registry of categories keyed by name. The loader fills it, and each
 * category also carries per-document counting and definition state.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Category
{
    public string name;
    /// <summary>
    /// Number of elements of this category in the document being played; the category mode
    /// recomputes it for each document.
    /// </summary>
    public int amount;

    public bool showedDefinition;
    public string definition;
    public Mode mode;

    public static List<Category> categories = new List<Category>();
    
    public static void TryAddNewCategory(string _name, Mode mode, string _definition)
    {
        // Names are unique: a second call with an existing name, even for another mode, changes
        // nothing.
        if(categories.Find(x => x.name == _name ) == null)
        {
            var newCategory = new Category();
            newCategory.name = _name;
            newCategory.mode = mode;
            if (!string.IsNullOrEmpty(_definition))
            {
                newCategory.definition = _definition;
            }
            categories.Add(newCategory);
            Debug.Log("adding category : " + _name);
        }
    }
}
