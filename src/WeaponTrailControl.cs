using UnityEngine;

/// <summary>
/// The male hero's weapon trail: hidden until a swing, then shown for m_TrailTime seconds. The other
/// heroes' trails below are the same behaviour under their own singletons.
/// </summary>
public class WeaponTrailControl : MonoBehaviour
{
	public static WeaponTrailControl m_pIns = null;
	public float m_TrailTime = 0.4f;
	private float m_Timer = 0f;

	void Awake()
	{
		m_pIns = this;
	}

	public void InitWeaponTrail()
	{
		m_Timer = 0f;
		renderer.enabled = false;
	}

	public void StartRenderTrail()
	{
		m_Timer = m_TrailTime;
		renderer.enabled = true;
	}

	void Update()
	{
		if (m_Timer <= 0f)
			return;
		m_Timer -= Time.deltaTime;
		if (m_Timer <= 0f)
		{
			renderer.enabled = false;
		}
	}
}

public class GirlWeaponTrailControl : WeaponTrailControl
{
	public static new GirlWeaponTrailControl m_pIns = null;
	void Awake() { m_pIns = this; }
}

public class DancerTrailControl : WeaponTrailControl
{
	public static new DancerTrailControl m_pIns = null;
	void Awake() { m_pIns = this; }
}

public class MagicianTrailControl : WeaponTrailControl
{
	public static new MagicianTrailControl m_pIns = null;
	void Awake() { m_pIns = this; }
}
