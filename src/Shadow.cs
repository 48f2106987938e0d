/*
 * Each frame after Update, moves the object 0.1 units above the first non-coin surface below the
 * role; with no hit, it stays put.
 */
using UnityEngine;

public class Shadow : MonoBehaviour {

	public static Shadow m_pIns;

	void Awake()
	{
		m_pIns = this;
	}
	
	void LateUpdate () {

		Vector3 rayStart = RoleControl.m_pIns.transform.position;
		
		rayStart += Vector3.up;
				
		RaycastHit hit;
		
		int layerMask = 1 << Common.COIN_LAYER;
		layerMask = ~layerMask;
		
		if (Physics.Raycast (rayStart, -Vector3.up, out hit, 100, layerMask)) {
			transform.position = hit.point + new Vector3 (0, 0.1f, 0);
		}
		
	}

	public void SetRenderEnable(bool able)
	{
		renderer.enabled = able;
	}
}
