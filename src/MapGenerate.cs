using System.Collections.Generic;
using UnityEngine;

public class MapGenerate : MonoBehaviour {
	public static MapGenerate instance;
	public List<Transform> mapObjects = new List<Transform> ();

	void Awake () {
		instance = this;
	}

	public void RemoveObj (Transform obj) {
		mapObjects.Remove (obj);
	}
}
