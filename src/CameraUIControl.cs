/*
 * Forces this camera to a 2:3 aspect and switches scene fog off only while it renders.
 */
using UnityEngine;

public class CameraUIControl : MonoBehaviour {
	
	void Awake () {
		this.camera.aspect = 2f / 3f;
	}


	void OnPreRender () {
		RenderSettings.fog = false;
	}
	
	void OnPostRender () {
		RenderSettings.fog = true;
	}

}
