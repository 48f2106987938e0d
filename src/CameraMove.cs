/*
 * Moves the camera forward along its own facing at a fixed speed every frame. It checks the
 * camera's position in the scene builder's current road, and when that road reports its turn point
 * has been reached, it tells the scene builder to turn and yaws the camera 90 degrees the same
 * way. A GUI button puts the camera back to z = -10.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour {
	
	public float speed = 20;

	// Use this for initialization
	void Start () {
        Debug.Log("CameraMove");
	
	}
	
	
	// Update is called once per frame
	void Update () {
		Vector3 pos = this.gameObject.transform.position;
		
		// speed is in units per second; for example, 20 × a 0.05 s frame gives a 1-unit step along
		// the current forward.
		Vector3 move = speed * Time.deltaTime * this.transform.forward;//路面的移动向量
		
		pos += move;
		
		this.gameObject.transform.position = pos;

        //** test for turn around

        if(null != SceneBuilder.m_pIns)
        {
            Transform trans = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
            // Converting to the road's local space lets the turn-point test work in road
            // coordinates whatever the road's world rotation is.
            Vector3 camPos = trans.InverseTransformPoint(this.gameObject.transform.position);

            RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
            // The test gets this frame's step length as well as the position, and it is skipped if
            // no RoadInfo exists for the road's ID.
            if(null != info && info.BReachTurnPoint(camPos, move.magnitude))
            {
                Debug.LogWarning("BBBBBBBBBBBBBB   转弯点");
                float fRotateDir = 0.0f;

                if (info.m_type == RoadType.ROAD_LEFT)
                {
                    SceneBuilder.m_pIns.MoveToDirection(ROLE_ACTION.ACTION_TURN_LEFT);
                    // Any road type other than ROAD_LEFT is treated as a right turn.
                    fRotateDir = -90f;
                }
                else
                {
                    SceneBuilder.m_pIns.MoveToDirection(ROLE_ACTION.ACTION_TURN_RIGHT);
                    fRotateDir = 90f;
                }

                Quaternion rotateTo = Quaternion.AngleAxis(fRotateDir,Vector3.up);
                // Multiplying on the right turns the camera about its own up axis, so the next
                // frame's forward, and with it the movement, follows the new heading.
                this.gameObject.transform.localRotation *= rotateTo;
                Debug.LogWarning("CCCCCCCCCCCCCC   " + SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform.position);
            }
        }
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(100, 100, 100, 100), "Start"))
        {
            Vector3 pos = this.gameObject.transform.position;
            // Only z is reset; x, y and rotation stay as they are.
            pos.z = -10.0f;
            this.gameObject.transform.position = pos;
        }
    }
}
