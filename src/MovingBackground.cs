/*
 * Scrolls the object left at v units per second, caching its transform once in Start.
 */
using UnityEngine;

public class MovingBackground : MonoBehaviour {
	public float v;
	Transform thisTransform;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}

	void Update () {
		thisTransform.position += Vector3.left * v * Time.smoothDeltaTime;
	}
}
