/*
 * Keeps a pool of boost objects, seeded with five in Start. Each DropBoost call takes one, puts it
 * in a random lane at the spawn area's height and enables it.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoostManager : MonoBehaviour {

	public static BoostManager instance;

	public Transform spawnAreaTransform;

	public GameObject boost;
	List<GameObject> boosts = new List<GameObject>();

	Vector3 leftPos   = new Vector3 (-1.75f, 0, -2f);
	Vector3 middlePos = new Vector3 (0.6f, 0, -2f);
	Vector3 rightPos  = new Vector3 (2.4f, 0, -2f);

	public const int boostAmount = 25;
	public const int boostTime   = 2;

	void Awake () {
		instance = instance == null ? this : instance;
	}
	
	void Start () {
		ObjectPooler.CreateObjects(boost, transform, 5, boosts);
	}
	
	public void DropBoost () {
		GameObject boostObject = ObjectPooler.GetObject(boost, transform, boosts);
		int randomness = Random.Range(0, 100);

		// The roll of 0..99 splits 33, 33 and 34 percent among the left, middle and right lanes;
		// only x and z of the chosen preset survive the next assignment.
		if (randomness < 33) {
			boostObject.transform.position = leftPos;
		} else if (randomness >= 33 && randomness < 66) {
			boostObject.transform.position = middlePos;
		} else {
			boostObject.transform.position = rightPos;
		}
		
		boostObject.transform.position = new Vector3(boostObject.transform.position.x, spawnAreaTransform.position.y, boostObject.transform.position.z);
		boostObject.SetActive(true);
	}
}
