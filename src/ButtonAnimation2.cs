/*
 * Animates two child rects, Image and Lock, together when the button is pressed. Pressing shrinks
 * them to 90% over 0.1 s. Releasing grows them to 110% and then settles them back, each step
 * taking 0.1 s. Each step is its own coroutine, and the release chains its second step through the
 * completion callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ButtonAnimation2 : MonoBehaviour
, IPointerDownHandler
	, IPointerUpHandler 
{
	private Vector3 originalScale;
	private Vector3 minimizedScale;
	private Vector3 maximizedScale;
	private float minimizeRatio = 0.9f;
	private float maximizeRatio = 1.1f;

	public RectTransform rect1;
	public RectTransform rect2;

	void Reset() {

		// Find returns null if no direct child has this name, and calling GetComponent on that
		// null throws. The button therefore needs children named exactly Image and Lock.
		rect1 = gameObject.transform.Find ("Image").GetComponent<RectTransform> ();
		rect2 = gameObject.transform.Find ("Lock").GetComponent<RectTransform> ();
		this.GetComponent<Button> ().transition = Selectable.Transition.None;
	}


	void Start () {

		// Both rects are driven from rect1's starting scale, so rect2 takes that scale on the
		// first press.
		originalScale = rect1.localScale;
		minimizedScale = originalScale * minimizeRatio;
		maximizedScale = originalScale * maximizeRatio;
	}


	public void OnPointerDown(PointerEventData eventData) {
		
		DoScale (originalScale, minimizedScale, 0.1f);
	}

	public void OnPointerUp(PointerEventData eventData) {

		DoScale (minimizedScale, maximizedScale, 0.1f, () => {
			DoScale (maximizedScale, originalScale, 0.1f);

		});
	}


	public void DoScale(Vector3 startScale, Vector3 endScale, float time, System.Action Callback = null) {

		StartCoroutine (DoingScale (startScale, endScale, time, Callback));
	}


	IEnumerator DoingScale(Vector3 startScale, Vector3 endScale, float time, System.Action Callback = null) {

		float percentage = 0f;

		// The loop ends once t passes time, so the last lerp can stop short of endScale. The
		// assignments after the loop place both rects exactly at the end.
		for (float t = 0f; t <= time; t += Time.deltaTime) {

			percentage = t / time;

			rect1.localScale = Vector3.Lerp (startScale, endScale, percentage);
			rect2.localScale = Vector3.Lerp (startScale, endScale, percentage);

			yield return null;
		}

		rect1.localScale = endScale;
		rect2.localScale = endScale;

		if (Callback != null) {
			Callback ();
		}
	}
}
