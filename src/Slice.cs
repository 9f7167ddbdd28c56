/*
 * Animates one slice through CustomUpdate, which its pillar calls with per-frame step factors.
 * Sliding eases the components toward z 0 or -2 while swapping between the default and lighter
 * meshes. Falling slerps the rotation toward -30 degrees about x while dropping the slice.
 * Bouncing pushes the mesh holder down to -0.2 and back. OnEnable resets every flag and pose so a
 * recycled slice starts fresh.
 */
using UnityEngine;

public class Slice : MonoBehaviour {

	public SlicePosition slicePosition;

	// components
	public Transform _transform;
	public Transform components; // for slight recycle
	public Transform meshHolderTransform;
	public MeshFilter meshFilter;

	// falling
	public bool isToRotateAndFall;

	// sliding in or out
	public const float slideSpeed = 12f;
	public bool isToMove;
	public bool isOutSide;
	Vector3 slideTargetPos;

	// rotation
	public const float rotationSpeed = 4f;
	const float rotationAngle = -30f;
	Quaternion fallTargetRotation;

	// falling
	public const float fallSpeed = 3f;
	Vector3 fallTargetPosition;

	// bounce
	public bool isToBounce;
	public bool isToBounceDown;
	public const float bounceSpeed = 20f;
	static Vector3 meshDownPos   = new Vector3 (0, -0.2f, 0);
	static Vector3 meshNormalPos = Vectors.v3_zero;

	Quaternion _identity = Quaternion.identity;

	void OnEnable () {
		
		components.localRotation = _identity;
		components.localPosition = Vectors.v3_zero;

		isToRotateAndFall        = false;

		isToMove           = false;
		isOutSide          = false;
		slideTargetPos     = Vectors.v3_zero;

		fallTargetRotation = Quaternion.AngleAxis (rotationAngle, Vectors.v3_right);
		fallTargetPosition = Vectors.v3_zero;

		isToBounce         = false;
		isToBounceDown     = false;
		meshHolderTransform.localPosition = Vectors.v3_zero;

		// When SliceManager isn't set yet, the mesh is left for Start to assign.
		if (SliceManager.instance != null)
			meshFilter.mesh = SliceManager.instance.GetSliceMeshDefault();
	}

	void Start () {
		meshFilter.mesh = SliceManager.instance.GetSliceMeshDefault();
	}

	public void SlideIn () {
		// The isOutSide guard means repeated calls don't reset the target or mesh; only z changes,
		// so x and y are kept.
		if (isOutSide) {
			isOutSide = false;
			meshFilter.mesh = SliceManager.instance.GetSliceMeshDefault();
			slideTargetPos = new Vector3 (components.localPosition.x, components.localPosition.y, 0f);
		}
	}

	public void SlideOut () {
		if (!isOutSide) {
			isOutSide = true;
			meshFilter.mesh = SliceManager.instance.GetSliceMeshLight();
			slideTargetPos = new Vector3 (components.localPosition.x, components.localPosition.y, -2f);
		}
	}

	public void Bounce () {
		isToBounce     = true;
		isToBounceDown = true;
	}

	public void CustomUpdate (float deltaTime, float slideAmount, float bounceAmount, float fallAmount, float rotationAmount) {
		// sliding
		if (!isToRotateAndFall)
			components.localPosition = Vector3.Lerp(components.localPosition, slideTargetPos, slideAmount);

		// rotation and fall
		if (isToRotateAndFall) {
			// Lerp and Slerp clamp their factor to 0..1, so a long frame snaps to the target
			// rather than overshooting.
			components.localRotation = Quaternion.Slerp(components.localRotation, fallTargetRotation, rotationAmount);

			// The target stays one unit below the current position, so the slice falls at a steady
			// fallSpeed: a fall factor of 0.06 moves it 0.06 units that frame.
			fallTargetPosition = components.localPosition;
			fallTargetPosition.y -= 1f;

			components.localPosition = Vector3.Lerp(components.localPosition, fallTargetPosition, fallAmount);
		}

		// Bounce
		if (isToBounce) {
			// The down phase ends within 0.01 of -0.2. The up phase then eases back to zero and
			// clears isToBounce.
			if (isToBounceDown) {
				meshHolderTransform.localPosition = Vector3.Lerp (meshHolderTransform.localPosition, meshDownPos, bounceAmount);

				Vector3 currentMeshPosition = meshHolderTransform.localPosition;
				if (Mathf.Abs(currentMeshPosition.y - meshDownPos.y) < 0.01f)
					isToBounceDown = false;
			} else {
				meshHolderTransform.localPosition = Vector3.Lerp (meshHolderTransform.localPosition, meshNormalPos, bounceAmount);
				if (Mathf.Abs(meshHolderTransform.localPosition.y - meshNormalPos.y) < 0.01f)
					isToBounce = false;
			}
		}
	}
}
