/*
 * Each frame of live play turns the Slice speeds into per-frame step factors once, then hands them
 * to the three pillars, which pass them to every slice.
 */
using UnityEngine;

public class PillerManager : MonoBehaviour {

	public Piller leftPiller;
	public Piller middlePiller;
	public Piller rightPiller;

	float deltaTime;

	float slideAmount;
	float bounceAmount;
	float fallAmount;
	float rotationAmount;

	void Update () {
		if (!GlobalData.isInGamePlay || GlobalData.isInGameOver)
			return;
			
		deltaTime  = Time.deltaTime;
		// With a deltaTime of 0.02, the factors are 0.24 for slide, 0.4 for bounce, 0.06 for fall
		// and 0.08 for rotation.
		slideAmount    = Slice.slideSpeed * deltaTime;
		bounceAmount   = Slice.bounceSpeed * deltaTime;
		fallAmount     = Slice.fallSpeed * deltaTime;
		rotationAmount = Slice.rotationSpeed * deltaTime;

		leftPiller.CustomUpdate(deltaTime, slideAmount, bounceAmount, fallAmount, rotationAmount);
		middlePiller.CustomUpdate(deltaTime, slideAmount, bounceAmount, fallAmount, rotationAmount);
		rightPiller.CustomUpdate(deltaTime, slideAmount, bounceAmount, fallAmount, rotationAmount);
	}
}
