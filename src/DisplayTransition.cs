/*
 * Countdown panel between documents. Display fades it in with a title and starts a three-second
 * timer, and Update shows the remaining seconds. FinishCounting runs when the timer reaches zero,
 * or earlier on the S key; it fades the panel out and calls any handlers on onFinishCountDown.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayTransition : Displayable
{
    public delegate void OnFinishCountDown();
    public static DisplayTransition Instance;
    public Text uiText_Title;
    public Text uiText_CountDown;

    float timer;
    bool counting;

    public OnFinishCountDown onFinishCountDown;

    void Awake()
    {
        Instance = this;
    }

    void Update()
    {
        if (counting)
        {
            timer -= Time.deltaTime;
            int roundTimer = Mathf.RoundToInt(timer);
            // Example: a timer of 2.2 rounds to 2 and shows 3, and 0.3 rounds to 0 and shows 1;
            // the clamp keeps the shown value between 1 and 5.
            uiText_CountDown.text = Mathf.Clamp(roundTimer + 1, 1, 5).ToString() + "";

            if(timer <= 0f || Input.GetKeyDown(KeyCode.S))
            {
                FinishCounting();
            }
        }
    }

    public void FinishCounting()
    {
        counting = false;
        FadeOut();
        if(onFinishCountDown != null)
        {
            onFinishCountDown();
        }
    }

    public void Display(string str)
    {
        FadeIn();
        uiText_Title.text = str;
        timer = 3f;
        counting = true;
    }
}
