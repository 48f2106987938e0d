using UnityEngine;

/// <summary>
/// Makes the effects by EFFECT_TYPE; each is destroyed after m_LifeTime seconds.
/// </summary>
public class EffectFactory : MonoBehaviour
{
	public static EffectFactory m_pInstance = null;
	public GameObject[] m_EffectArray;
	public float m_LifeTime = 2f;

	void Awake()
	{
		m_pInstance = this;
	}

	public GameObject CreateEffect(EFFECT_TYPE type)
	{
		return CreateEffect(type, Vector3.zero, Quaternion.identity);
	}

	public GameObject CreateEffect(EFFECT_TYPE type, Vector3 pos, Quaternion rotation)
	{
		GameObject obj = (GameObject)Instantiate(m_EffectArray[(int)type], pos, rotation);
		Destroy(obj, m_LifeTime);
		return obj;
	}
}
