using UnityEngine;

/// <summary>
/// The main camera: follows behind and above the hero until fixed, and shakes for a while when asked.
/// </summary>
public class CameraFocus : MonoBehaviour
{
	public static CameraFocus m_pIns = null;
	public float m_Distance = 8f;
	public float m_Height = 5.93f;
	public float m_ShakeTime = 0.5f;
	public float m_ShakeRange = 0.3f;
	public bool m_bFixed = false;
	private float m_ShakeTimer = 0f;
	private Vector3 m_BasePos;

	void Awake()
	{
		m_pIns = this;
	}

	void LateUpdate()
	{
		if (!m_bFixed)
		{
			Transform hero = RoleControl.m_pIns.transform;
			m_BasePos = hero.position - hero.forward * m_Distance + Vector3.up * m_Height;
			transform.rotation = hero.rotation;
		}
		Vector3 pos = m_BasePos;
		if (m_ShakeTimer > 0)
		{
			m_ShakeTimer -= Time.deltaTime;
			pos += new Vector3(Random.Range(-m_ShakeRange, m_ShakeRange), Random.Range(-m_ShakeRange, m_ShakeRange), 0);
		}
		transform.position = pos;
	}

	public void FixCamera()
	{
		m_bFixed = true;
	}

	// Shakes where it stands.
	public void StartShake()
	{
		FixCamera();
		m_ShakeTimer = m_ShakeTime;
	}

	// Shakes while it follows.
	public void StartShakeFollow(float time)
	{
		m_ShakeTimer = time;
	}
}
