/*
 * Scene singleton that puts a document's base image on screen and, outside the TrueFalse mode, its
 * mask image too.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayDocument : MonoBehaviour
{
    public static DisplayDocument Instance;

    public Document displayedDocument;


    public Image base_image;
    public Image mask_image;

    private void Awake()
    {
        Instance = this;
    }

    public void Display(Document document)
    {
        displayedDocument = document;
        base_image.sprite = document.GetBaseSprite();
        // In TrueFalse the mask image keeps whatever sprite it last had.
        if(ModeManager.Instance.CurrentMode.mode != Mode.TrueFalse)
            mask_image.sprite = document.GetMaskSprite();
    }
}
