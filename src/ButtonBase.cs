/*
 * Tints a button's child "bg" texture while it is pressed and calls DoButton on release, reading
 * the first touch in Update and the left mouse button in OnMouseOver; both paths share Reset,
 * OnTouch and DoButton.
 */
using UnityEngine;

public class ButtonBase : MonoBehaviour 
{
    public Color NormalColor = new Color(0.5f, 0.5f, 0.5f, 1);   // Button background color when untouched - light gray.
    public Color TouchColor = new Color(0.8f, 0.8f, 0.8f, 1);    // Button background color when touched - bright white.

    private GUITexture bg;

    protected virtual void Start()
    {
        // Needs a child named "bg"; Reset and OnTouch use the texture cached here.
        Transform bgTransform = this.transform.FindChild("bg");
        bg = bgTransform.gameObject.GetComponent<GUITexture>();
    }

    public virtual void Reset()
    {
        bg.color = NormalColor;
    }

    protected virtual void Update()
    {
        if (Input.touchCount > 0)
        {
            Touch touch = Input.GetTouch(0);
            // Hit-tests this object's own GUITexture, not bg.
            if (GetComponent<GUITexture>().HitTest(touch.position))
            {
                switch (touch.phase)
                {
                    case TouchPhase.Canceled:
                    {
                        Reset();
                        break;
                    }
                    // Base DoButton only restores NormalColor; subclasses override it to act.
                    case TouchPhase.Ended:
                    {
                        DoButton();
                        break;
                    }
                    // Began, Moved and Stationary all land here and keep the tint.
                    default:
                    {
                        OnTouch();
                        break;
                    }
                }
            }
        }
    }

    private void OnMouseOver()
    {
        if (Input.GetMouseButton(0))
        {
            OnTouch();
            
        }
        else if (Input.GetMouseButtonUp(0))
        {
            DoButton();
        }
        else
        {
            // Hovering with the button up restores the normal color.
            this.Reset();
        }
    }

    private void OnMouseExit()
    {
        this.Reset();
    }

    protected virtual void DoButton()
    {
        this.Reset();
    }

    protected void OnTouch()
    {
        bg.color = TouchColor;
    }
}
