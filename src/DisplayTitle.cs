/*
 * Title card with a title and subtitle. While it is visible, it waits for the first touch on
 * mobile or a left click elsewhere, then fades out and starts the mode set in targetMode.
 */
using UnityEngine;
using UnityEngine.UI;

public class DIsplayTitle : Displayable
{
    public static DIsplayTitle Instance;

    public Mode targetMode;
    public Text title;
    public Text subtitle;

    void Awake()
    {
        Instance = this;
    }

    public void Display(string _title, string _subtitle)
    {
        FadeIn();

        title.text = _title;
        subtitle.text = _subtitle;
    }
    void Update()
    {
        if(visible)
        {
            if(Application.isMobilePlatform)
            {
                // mobile code
                if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // Reached only on the frame the first touch begins, so a held finger does not
                    // exit again.
                    Exit();
                    
                }
            }
            else
            {
                if(Input.GetMouseButtonDown(0))
                {
                    Exit();
                }
            }
        }
    }
    void Exit()
    {
        FadeOut();
        ModeManager.Instance.StartMode(targetMode);
    }
}
