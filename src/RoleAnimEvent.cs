/*
 * Receives animation event callbacks on the role. Attack-start events pass DeathLogic the attack
 * power matching whichever attack clip is playing. End events are forwarded to RoleControl or
 * DeathControl, depending on m_IsDeathModel.
 */
using UnityEngine;

/// <summary>
/// Role animation event.
/// 角色动画事件通知类
/// </summary>
public class RoleAnimEvent : MonoBehaviour
{
	public bool m_bKilling = false;

	// 是否是死亡跑步模式的动画
	public bool m_IsDeathModel = false;

	public void _event_Attack_Start()
	{
		//通知逻辑，开始攻击
		if (animation.IsPlaying("attack1"))
		{
			DeathLogic.m_pIns.ProcessBeAttackMsg(Common.HeroAttackPower[0]);
		}
		else if (animation.IsPlaying("attack2"))
		{
			DeathLogic.m_pIns.ProcessBeAttackMsg(Common.HeroAttackPower[1]);
		}
		else if (animation.IsPlaying("attack3"))
		{
			DeathLogic.m_pIns.ProcessBeAttackMsg(Common.HeroAttackPower[2]);
		}
		else
		{
			Debug.LogError("_event_Attack_Start error animation");
		}
		// Set even when no attack clip matched, and cleared only by _event_Attack_End.
		m_bKilling = true;
	}
	
	public void _event_Attack_End()
	{
		m_bKilling = false;
	}

	public void _event_Animation_End()
	{
		if (!m_IsDeathModel)
		{
			RoleControl.m_pIns._event_Animation_End();
		}
		else
		{
			DeathControl.m_pIns._event_Animation_End();
		}
	}

	public void _event_hurt_animation_End()
	{
		if (!m_IsDeathModel)
		{
			RoleControl.m_pIns.PlayRunAnim();
		}
		else
		{
			DeathControl.m_pIns.PlayRunAnim();
		}
	}
}
