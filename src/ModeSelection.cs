/*
 * Displayable panel that exposes itself through a static Instance set in Awake.
 */
using UnityEngine;

public class ModeSelection : Displayable
{
    public static ModeSelection Instance;
    private void Awake()
    {
        Instance = this;
    }
}
