using UnityEngine;

/// <summary>
/// The prefabs other scripts instantiate: monsters (skeleton, bat) and effects (lightning, landing dust).
/// </summary>
public class PrefabInterface : MonoBehaviour
{
	public static PrefabInterface m_pIns = null;
	public GameObject[] m_MonsterArray;
	public GameObject[] m_EffectList;
	public float m_EffectLifeTime = 1f;

	void Awake()
	{
		m_pIns = this;
	}

	public GameObject PlayEffectOneShot(int index, Vector3 pos)
	{
		GameObject obj = (GameObject)Instantiate(m_EffectList[index], pos, Quaternion.identity);
		Destroy(obj, m_EffectLifeTime);
		return obj;
	}
}
