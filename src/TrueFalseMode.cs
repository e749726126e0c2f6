/*
 * Lets the player judge each document as fake or not fake with two image buttons. Starting the
 * mode hides the mask image and the zones and sizes playerSetFake to the document count. Each
 * shown document is rescaled to the layout bounds held by ZoneGenerator. A press locks both
 * buttons, records the choice, updates the document's grid tile stamp and colour, scores it, and
 * advances. The buttons unlock again when the next-document countdown finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TrueFalseMode : ModeBehavior
{
    public static TrueFalseMode Instance;
    private void Awake()
    {
        Instance = this;
    }

    public Image fakeButton;
    public Image notFakeButton;

    public bool[] playerSetFake;

    public override void StartMode()
    {
        base.StartMode();

        DisplayDocument.Instance.mask_image.gameObject.SetActive(false);

        // One entry per document, indexed by documentIndex, so a new start discards earlier
        // choices.
        playerSetFake = new bool[currentDocuments.Count];

        UnlockButtons();

        Debug.Log("documents count:! " + currentDocuments.Count.ToString());

        ZoneGenerator.Instance.HideZones();
    }

    public override void ShowCurrentDocument()
    {
        base.ShowCurrentDocument();

        StartCoroutine(RescaleDoc());
    }

    IEnumerator RescaleDoc()
    {
        Image image = DisplayDocument.Instance.base_image;
        Texture2D base_Texture = (Texture2D)image.mainTexture;

        // An 800 by 600 texture gives about 1.33 for the fitter.
        float aspectRatio = (float)base_Texture.width / base_Texture.height;
        image.GetComponent<AspectRatioFitter>().aspectRatio = aspectRatio;
        Canvas.ForceUpdateCanvases();


        // Sets the height to the maxHeight rect's height and keeps the current width.
        image.rectTransform.sizeDelta = new Vector2(image.rectTransform.sizeDelta.x, ZoneGenerator.Instance.maxHeight.rect.height);

        if (image.rectTransform.sizeDelta.x >= ZoneGenerator.Instance.maxWidth.rect.width)
        {
            // Scales the height by maxWidth over the current width, so a height of 600, a width of
            // 1000 and a maxWidth of 800 give 480.
            float value = (((image.rectTransform.sizeDelta.y) * ZoneGenerator.Instance.maxWidth.rect.width) / (image.rectTransform.sizeDelta.x));
            image.rectTransform.sizeDelta = new Vector2(image.rectTransform.sizeDelta.x, value);
        }

        // Waits for the end of the frame so layout can apply before the second forced canvas
        // update.
        yield return new WaitForEndOfFrame();

        Canvas.ForceUpdateCanvases();
    }

    public override void HandleOnFinishCountDown_NextDocument()
    {
        base.HandleOnFinishCountDown_NextDocument();
        UnlockButtons();
    }

    public void PressNotFake()
    {
        LockButtons();
        playerSetFake[documentIndex] = false;

        MainCanvas.Instance.displayGrid.gridParts[documentIndex].HideStamp();

        // A wrong call costs 1 point; a right one earns 10 plus the timer bonus.
        if (currentDocuments[documentIndex].fake)
        {
            ScoreManager.Instance.RemoveScore(1);
            MainCanvas.Instance.displayGrid.gridParts[documentIndex].image.color = Color.red;
            SoundManager.Instance.PlaySound(SoundManager.Sound.Bad_Feedback);
        }
        else
        {
            ScoreManager.Instance.AddScore(10 + Timer.Instance.GetExtraScore());
            MainCanvas.Instance.displayGrid.gridParts[documentIndex].image.color = Color.green;
            SoundManager.Instance.PlaySound(SoundManager.Sound.Good_Feedback);
        }

        InvokeGoToNextDocument();
    }

    public void PressFake()
    {
        LockButtons();
        MainCanvas.Instance.displayGrid.gridParts[documentIndex].image.color = Color.red;
        playerSetFake[documentIndex] = true;

        MainCanvas.Instance.displayGrid.gridParts[documentIndex].ShowStamp();

        if (!currentDocuments[documentIndex].fake)
        {
            MainCanvas.Instance.displayGrid.gridParts[documentIndex].image.color = Color.red;
            ScoreManager.Instance.RemoveScore(1);
            SoundManager.Instance.PlaySound(SoundManager.Sound.Bad_Feedback);
        }
        else
        {
            MainCanvas.Instance.displayGrid.gridParts[documentIndex].image.color = Color.green;
            ScoreManager.Instance.AddScore(10 + Timer.Instance.GetExtraScore());
            SoundManager.Instance.PlaySound(SoundManager.Sound.Good_Feedback);
        }

        InvokeGoToNextDocument();
    }

    public void UnlockButtons()
    {
        // raycastTarget decides whether the images receive pointer events. Locking turns it off
        // and greys both buttons until the next unlock.
        notFakeButton.raycastTarget = true;
        fakeButton.raycastTarget = true;

        notFakeButton.color = Color.white;
        fakeButton.color = Color.white;

    }
    public void LockButtons()
    {
        notFakeButton.raycastTarget = false;
        fakeButton.raycastTarget = false;

        notFakeButton.color = Color.grey;
        fakeButton.color = Color.grey;
    }
}
