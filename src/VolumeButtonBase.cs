using UnityEngine;

/// <summary>
/// Base class for handling button clicks for music and sound FX volume buttons.
/// </summary>
public class VolumeButtonBase : MonoBehaviour 
{
    /// <summary>
    /// Set per button in the inspector; assumed to lie between 0 and 1, the audio source volume
    /// range.
    /// </summary>
    public float Volume = 0;

    protected virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // Fires every frame the first finger is over the button, whatever its phase, so
            // sliding a finger across the buttons changes the volume.
            if (GetComponent<GUITexture>().HitTest(touch.position))
            {
                OnTouch();
            }
        }
    }

    private void OnTouch()
    {
        DoButton();
    }

    /// <summary>
    /// Mouse works like touch: holding over the button applies it every frame.
    /// </summary>
    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            DoButton();
        }
    }  

    protected virtual void DoButton()
    {
        
    }
}
