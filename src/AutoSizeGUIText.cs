using UnityEngine;

/// <summary>
/// This class automatically adjusts the font size of the GUI Text element based on the game screen's resolution ratio. 
/// Attach this script to all GUI Text elements that show that contain text. Any score or timer or text that purely consists
/// of numbers doesn't need this to be attached.
/// </summary>
public class AutoSizeGUIText : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
    {
        // A size of 0 means unset; 13 is used as the base size.
        if (this.GetComponent<GUIText>().fontSize == 0)
        {
            this.GetComponent<GUIText>().fontSize = 13;  // Default to 13, eg. for button text where the programmer forgot to set font size correctly.
        }
        
        // Scales by 3 times the screen ratio; at ratio 0.5 a size 13 becomes 19, truncated.
        this.GetComponent<GUIText>().fontSize = (int)(this.GetComponent<GUIText>().fontSize * 3 * UI.Instance.ScreenRatioX);  // Just resize the font.
        
	}
}
