/*
 * Counts down from maxTime while counting is true and shrinks a bar's width in proportion to the
 * time left. On reaching zero it stops, shows the out-of-time panel, marks the current mode's
 * document as not fully correct, refreshes that mode's UI and plays the out-of-time sound.
 * Continue then hides the panel and advances the mode. GetExtraScore turns the remaining seconds
 * into bonus points.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Timer : MonoBehaviour
{
    public static Timer Instance;

    float timer;
    public float maxTime = 10;

    float initWidth;
    public RectTransform rectTransform;

    public bool counting;

    public Text uiText;

    public Displayable outOfTimeDisplayable;
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Captures the full bar width before ResetTimer runs, because UpdateUI scales from it.
        initWidth = rectTransform.sizeDelta.x;
        ResetTimer();
    }

    public void StartTimer()
    {
        Debug.Log("start timer");
        ResetTimer();

        outOfTimeDisplayable.Hide();

        counting = true;
    }

    public void StopTimer()
    {
        Debug.Log("stop timer");
        counting = false;
        timer = 0;
    }

    public void Continue()
    {
        outOfTimeDisplayable.FadeOut();
        ModeManager.Instance.CurrentMode.GoToNextDocument();
    }

    private void Update()
    {
        if (counting)
        {
            if (timer > 0)
            {
                timer -= Time.deltaTime;
            }
            else
            {
                StopTimer();
                outOfTimeDisplayable.FadeIn();
                ModeManager.Instance.CurrentMode.CurrentDocument.fullCorrect = false;

                ModeManager.Instance.CurrentMode.UpdateUI();

                SoundManager.Instance.PlaySound(SoundManager.Sound.OutOfTime);
            }

            UpdateUI();
        }
    }

    void UpdateUI()
    {
        // With maxTime 10 and 2.5 s left, the bar is a quarter of its initial width; after
        // StopTimer it is zero.
        float s = timer / maxTime;
        Vector2 size = new Vector2(s * initWidth, rectTransform.sizeDelta.y);
        rectTransform.sizeDelta = size;
    }

    public void ResetTimer()
    {
        Debug.Log("reset timer");
        timer = maxTime;
        UpdateUI();
    }

    public int GetExtraScore()
    {
        // Rounds the seconds left, so 3.6 gives 4 points and 0.4 gives 0, in which case no label
        // is shown.
        int i = Mathf.RoundToInt(timer);

        if (i < 1)
        {
            return 0;
        }

        uiText.text = "+" + i.ToString();
        uiText.color = Color.white;
        Tween.Bounce(uiText.transform);

        uiText.DOColor(Color.clear, 0.3f).SetDelay(1f);


        return i;
    }
}
