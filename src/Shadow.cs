using UnityEngine;

public class Shadow : MonoBehaviour {

	public static Shadow m_pIns;

	void Awake()
	{
		m_pIns = this;
	}
	
	void LateUpdate () {

		Vector3 p_pos = RoleControl.m_pIns.transform.position;
		
		// The ray starts one unit above the player so ground at the feet is still hit.
		p_pos += Vector3.up;
				
		RaycastHit hit;
		
		int layerNum = 1 << Common.COIN_LAYER;
		layerNum = ~layerNum;
		
		if (Physics.Raycast (p_pos, -Vector3.up, out hit, 100, layerNum)) {
			Vector3 pos = transform.position;

			// Lifted 0.1 above the hit point to avoid z-fighting with the ground.
			pos = hit.point + new Vector3 (0, 0.1f, 0);

			transform.position = pos;	
		}
		
	}

	public void SetRenderEnable(bool able)
	{
		renderer.enabled = able;
	}
}
