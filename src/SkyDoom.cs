/*
 * Keeps the object under the role horizontally, at a fixed height of -2.
 */
using UnityEngine;

public class SkyDoom : MonoBehaviour {

	void Update () {

		Vector3 pos = RoleControl.m_pIns.transform.position;
		transform.position = new  Vector3(pos.x,-2.0f,pos.z);	
	}
}
