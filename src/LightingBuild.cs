/*
 * Every three seconds, spawns the first effect prefab as a child of the role at local offset
 * (random x, 10, 35).
 */
using UnityEngine;

public class LightingBuild : MonoBehaviour {

	float m_Timer;

	public GameObject Camera;

	void Start () {
	}

	void Update () {

		m_Timer += Time.deltaTime;

		if (m_Timer > 3.0f) {
			
			m_Timer = 0;

			Vector3 tempPos = RoleControl.m_pIns.gameObject.transform.position;
			
			GameObject obj = (GameObject)Instantiate(PrefabInterface.m_pIns.m_EffectList[0], tempPos, Quaternion.identity);
			
			obj.transform.parent = RoleControl.m_pIns.gameObject.transform;
			
			// The integer overload yields -15 through 14, so the x offset never reaches 15.
			float random_X = Random.Range(-15,15);
			
			obj.transform.localPosition += new Vector3(random_X,10,35);
		
		}
	}
}
