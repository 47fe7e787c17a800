/*
 * Holds inspector fields for ad outcomes but overrides nothing, so every call uses FAASystem
 * defaults; FAAManager destroys it at start.
 */
using UnityEngine;
using FAA;

public class EditorFAA : FAASystem
{
    public int      fetchAdFramesDelay          = 60;
    
    public bool     fetchAdSuccess              = true;
    public bool     showFullscreenAdSuccess     = true;
    public bool     showVideoAdSuccess          = true;
    public int      percentagePlayed            = 100;

}
