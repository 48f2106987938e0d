/*
 * Moves the object along dir at 20 times dir's length in units per second.
 */
using UnityEngine;

public class Testmove : MonoBehaviour {
	
	public Vector3 dir;
	
	void Start () {
	
	}
	
	void Update () {
		this.transform.position += dir * 20 * Time.deltaTime;
	
	}
}
