/*
 * DisplayChapterCanvas is a fade-able panel that registers itself as the static Instance in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class DisplayChapterCanvas : Displayable
{
    public static DisplayChapterCanvas Instance;

    void Awake()
    {
        Instance = this;
    }
}
public class DisplayChapter : MonoBehaviour
{
    void Start()
    {
        
    }
    void Update()
    {
        
    }
}
