/*
 * Holds the score, shows it in a text field, and animates a floating +n or -n label and a
 * thumbs-up or thumbs-down panel on each change. AddScore and RemoveScore follow the same path.
 * They bounce the score text, run Feedback, adjust and clamp the score, refresh the text, fade in
 * a panel, and schedule its fade-out after thumbs_duration seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ScoreManager : MonoBehaviour
{
    public static ScoreManager Instance;

    public int score;
    public Text uiText;
    public Text uiText_Feedback;

    Vector2 initPos;

    public float dis = 100;
    public float dur = 0.23f;
    public float thumbs_duration = 3f;

    public Displayable thumbsUp_Displayable;
    public Displayable thumbsDown_Displayable;

    void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        // Remembers the label's start position so every Feedback restarts the float from there,
        // and hides the label until the first change.
        initPos = uiText_Feedback.rectTransform.anchoredPosition;
        Color color = uiText_Feedback.color;
        color.a = 0f;
        uiText_Feedback.color = color;
    }


    public void AddScore(int i)
    {
        Tween.Bounce(uiText.rectTransform);
        uiText_Feedback.text = "+" + i.ToString();
        Feedback();
        score += i;
        // Keeps the score within 0 to 1000, so removing 5 from 3 leaves 0 rather than -2.
        score = Mathf.Clamp(score, 0, 1000);

        UpdateUI();

        thumbsUp_Displayable.FadeIn();
        // Invoke finds the method by name, so this string must match the method name.
        Invoke("AddScoreDelay", thumbs_duration);
    }

    private void AddScoreDelay()
    {
        thumbsUp_Displayable.FadeOut();
    }

    public void RemoveScore(int i)
    {
        Tween.Bounce(uiText.rectTransform);
        uiText_Feedback.text = "-" + i.ToString();
        Feedback();
        score -= i;
        score = Mathf.Clamp(score, 0, 1000);
        UpdateUI();

        thumbsDown_Displayable.FadeIn();
        Invoke("RemoveScoreDelay", thumbs_duration);
    }

    private void RemoveScoreDelay()
    {
        thumbsDown_Displayable.FadeOut();
    }

    public void ResetScore()
    {
        score = 0;
        UpdateUI();
    }

    void Feedback()
    {
        uiText_Feedback.rectTransform.anchoredPosition = initPos;
        Tween.Bounce(uiText_Feedback.transform);

        Color color = uiText_Feedback.color;
        color.a = 1f;
        uiText_Feedback.color = color;
        // With the defaults, the label drops 100 units in 0.23 s, and the fade to transparent
        // starts after that same 0.23 s.
        uiText_Feedback.rectTransform.DOAnchorPos(uiText_Feedback.rectTransform.anchoredPosition - Vector2.up * dis, dur);
        color.a = 0f;
        uiText_Feedback.DOColor(color, dur).SetDelay(dur);
    }

    public void UpdateUI()
    {
        uiText.text = score.ToString() + "";
    }
}
