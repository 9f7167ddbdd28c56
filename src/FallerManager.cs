/*
 * After the first click in live play, eases this object's local position toward a fixed target
 * each frame. It stops once its height is within 0.02 of the target's.
 */
using UnityEngine;

public class FallerManager : MonoBehaviour {

	Transform _transform;

	bool reachedTarget;
	Vector3 targetPos = new Vector3 (0.04803631f, -4.169195f, -0.1030146f);

	const float speed = 1f;

	bool isClicked;
	
	void Start () {
		_transform = transform;
	}
	
	// Update is called once per frame
	void Update () {

		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
			return;

		if (Input.GetMouseButtonDown(0))
			isClicked = true;

		if (!isClicked)
			return;

		if (reachedTarget)
			return;

		if (!reachedTarget)
			_transform.localPosition = Vector3.Lerp(_transform.localPosition, targetPos, speed * Time.deltaTime);

		float diff = Mathf.Abs(targetPos.y - _transform.localPosition.y);
		if (diff < 0.02f)
			reachedTarget = true;
	}
}
