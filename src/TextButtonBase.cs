/*
 * Base class for GUIText menu buttons. In Start it finds the child named "text" and derives a
 * brighter pressed colour from the text's current colour. It then routes touch or mouse input to
 * OnTouch, Reset or DoButton. Subclasses override DoButton with their action; the base version
 * only restores the normal colour.
 */
using UnityEngine;

public class TextButtonBase : MonoBehaviour {
	
	private const float touchColorMultiplier = 1.3f;
	
	public Color normalColor;
	public Color touchColor;
	
	private GUIText txt;
	
	
	protected virtual void Start(){
		
		Transform txtTransform = transform.FindChild("text");
		txt = txtTransform.gameObject.GetComponent<GUIText>();
		// Start overwrites any value set for normalColor in the inspector with the text's own
		// colour.
		normalColor = txt.color;
		
		// Each channel is scaled by 1.3 and clamped to 1. For example, 0.5 becomes 0.65 and 0.9
		// would give 1.17, which is cut to 1. Alpha is always set to 1.
		float r = normalColor.r * touchColorMultiplier;
		if (r > 1f) r = 1f;
		
		float g = normalColor.g * touchColorMultiplier;
		if (g > 1f) g = 1f;
		
		float b = normalColor.b * touchColorMultiplier;
		if (b > 1f) b = 1f;
		
		touchColor = new Color(r,g,b,1f);
		
	}
	
	public virtual void Reset(){
		
		txt.color = normalColor;
		
	}
	
	
	protected virtual void Update(){
		
		// Only the first touch is checked. A release over the button fires DoButton, a cancel
		// resets the colour, and any other phase highlights it.
		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
			
			if (GetComponent<GUITexture>().HitTest(touch.position)) {
				switch (touch.phase) {
					case TouchPhase.Canceled:
						Reset();
					break;
					case TouchPhase.Ended:
						DoButton();
					break;
					default:
						OnTouch();
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Mouse path: holding the left button highlights, releasing over the button activates, and
	/// hovering without pressing resets the colour.
	/// </summary>
	void OnMouseOver() {
		if (Input.GetMouseButton(0)) {
			OnTouch();
		} else if (Input.GetMouseButtonUp(0)) {
			DoButton();
		} else {
			Reset();
		}
	}
	
	void OnMouseExit() {
		Reset();
	}
	
	protected virtual void DoButton(){
		Reset();
	}
	
	
	protected void OnTouch(){
		txt.color = touchColor;
	}
	
}
