/*
 * Shrinks a button to 85% of its starting scale while it is pressed and eases it back on release,
 * in place of the Button's own transition.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonAnimation : MonoBehaviour
									, IPointerDownHandler
									, IPointerUpHandler 
{
	private Vector3 originalScale;
	private Vector3 minimizedScale;
	private float minimizeRatio = 0.85f;
	private Vector3 targetScale;
	public RectTransform rect;

	void Reset() {

		rect = gameObject.GetComponent<RectTransform>();
		// Reset runs when the component is added in the editor. Turning off the Button transition
		// leaves scaling as the only press feedback.
		this.GetComponent<Button> ().transition = Selectable.Transition.None;
	}


	void Start () {
	
		originalScale = rect.localScale;
		minimizedScale = originalScale * minimizeRatio;
		targetScale = originalScale;
	}
		

	public void OnPointerDown(PointerEventData eventData) {

		targetScale = minimizedScale;
	}

	public void OnPointerUp(PointerEventData eventData) {

		targetScale = originalScale;
	}


	void Update () {

		// Each frame covers deltaTime*10 of the remaining gap, about 17% at 60 fps. At 10 fps or
		// lower the factor reaches 1, so the scale snaps to the target.
		rect.localScale = Vector3.Lerp (rect.localScale, targetScale, Time.deltaTime * 10);
	}
}
