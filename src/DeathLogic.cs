using UnityEngine;

/// <summary>
/// What the Death figure is told: the hero's turns and the attacks that hit it.
/// </summary>
public class DeathLogic : MonoBehaviour
{
	public static DeathLogic m_pIns = null;
	public ROLE_ACTION m_TurnAction = ROLE_ACTION.ACTION_NONE;

	void Awake()
	{
		m_pIns = this;
	}

	public void HeroTurningMsg(ROLE_ACTION act)
	{
		m_TurnAction = act;
	}

	public void ProcessBeAttackMsg(int power)
	{
		DeathControl.m_pIns.PlayHurtAnim();
	}
}
