/*
 * Picks a random sprite from imgList once, when the obstacle starts.
 */
using UnityEngine;

public class ObstacleController : MonoBehaviour {
	public Sprite[] imgList;

	void Start () {
		SpriteRenderer spr = GetComponent<SpriteRenderer> ();
		spr.sprite = imgList [Random.Range(0,imgList.Length)];
	}
}
