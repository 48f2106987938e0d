using UnityEngine;

/// <summary>
/// The Death figure that runs m_Distance behind the hero; TouchScreenInput calls CallUpdate each
/// frame of a run. Its model's animation events come back here through RoleAnimEvent.
/// </summary>
public class DeathControl : MonoBehaviour
{
	public static DeathControl m_pIns = null;
	public bool m_HeroSyncDeathTurning = false;
	public float m_Distance = 6f;
	private Animation m_animation;

	void Awake()
	{
		m_pIns = this;
		m_animation = (Animation)GetComponentInChildren(typeof(Animation));
	}

	void Start()
	{
		PlayRunAnim();
	}

	public void CallUpdate()
	{
		// Turns the way DeathLogic was told the hero turned.
		if (m_HeroSyncDeathTurning)
		{
			m_HeroSyncDeathTurning = false;
			float rotation = (DeathLogic.m_pIns.m_TurnAction == ROLE_ACTION.ACTION_TURN_LEFT) ? -90f : 90f;
			transform.localRotation = transform.localRotation * Quaternion.AngleAxis(rotation, Vector3.up);
		}
		transform.position = RoleControl.m_pIns.transform.position - transform.forward * m_Distance;
	}

	public void PlayRunAnim()
	{
		m_animation["run"].wrapMode = WrapMode.Loop;
		m_animation.Play("run");
	}

	public void PlayHurtAnim()
	{
		m_animation.Play("hurt");
	}

	public void _event_Animation_End()
	{
		PlayRunAnim();
	}
}
