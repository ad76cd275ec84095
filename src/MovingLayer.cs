/*
 * Scrolls its object left at v units per second; the latest started instance is published
 * statically.
 */
using UnityEngine;

public class MovingLayer : MonoBehaviour
{
	public static MovingLayer instance;
	public float v ;
	private Transform thisTransform ;

	void Start () {
		instance = this;
		thisTransform = transform;
	}
	
	void Update () {
		thisTransform.position += Vector3.left * v * Time.smoothDeltaTime;
	}
}
