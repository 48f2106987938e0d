/*
 * Drives one monster on a road segment from a start state of IDLE, through ATTACK, to DEAD. Each
 * LateUpdate, and only while its road is the current road, it first checks whether the hero kills
 * it: by dashing, or by an attack animation whose event is flagged as killing. Failing that, an
 * idle monster switches to attack once the hero is within its type's range. Distance is the gap
 * along the current road's local z axis between monster and hero, so a positive value means the
 * monster is still ahead. The `_event_` methods deal damage and return the monster to IDLE, and
 * both do nothing once the monster is DEAD.
 */
using UnityEngine;

public class MonsterControl : MonoBehaviour {
	public enum MonsterState
	{
		IDLE = 1,
		ATTACK,
		DEAD,
	};

	public enum MonsterType
	{
		Skeleton = 0,
		Bet,
	};
	/// <summary>
	/// Within this class only BeAttack sets DEAD, and no code here moves a monster out of it.
	/// </summary>
	public MonsterState m_monsterState = MonsterState.IDLE;
	public MonsterType m_monsterType;

	private Animation m_animation;
	/// <summary>
	/// Must be set through SetRoadObject before the first LateUpdate, because LateUpdate and
	/// RoleDistance read its name without a null check.
	/// </summary>
	private GameObject m_roadObj;

	/// <summary>
	/// Recorded in Start before a Bet is lifted, so it stays the floor that the Bet's descent in
	/// LateUpdate aims for.
	/// </summary>
	private float m_groundHeight;
	private Transform m_Root;
	private float m_attackAnimationSpeed = 2;
	private float m_idleAnimationSpeed = 1;
	private float m_dieAnimationSpeed = 1;

	void Start () 
	{
		m_animation = (Animation)(gameObject.GetComponent(typeof (Animation)));
		if(null == m_animation)
		{
			Debug.LogWarning("Missing the Animtion on the Monster");
		}

		m_animation["idle"].speed = m_idleAnimationSpeed;
		m_animation["idle"].wrapMode = WrapMode.Loop;
		m_animation.CrossFade("idle");

		// The monster's grandparent is the transform that gets lifted and moved, so this object
		// needs at least two ancestors.
		m_Root = transform.parent.parent;

		m_groundHeight = m_Root.position.y;

		//bet
		if(m_monsterType == MonsterType.Bet)
		{
			// A Bet starts 3 units above the ground, for example at y 3 when the root sat at y 0.
			m_Root.position = 
				new Vector3(m_Root.position.x, m_groundHeight + 3.0f , m_Root.position.z);
		}
	}

	void LateUpdate()
	{
		if(GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}

		// Monsters on any other road segment do nothing this frame.
		CreateRoadInfo currentRoad = SceneBuilder.m_pIns.GetCurrentRoad();
		if(m_roadObj.name != currentRoad.m_Obj.name)
		{
			return;
		}

		// Dashing kills up to 5 units ahead and gives no fever. A strike kills up to 7 units ahead
		// and adds fever. A monster the hero has passed is left.
		if(RoleDistance() < 5.0f && RoleDistance() > 0 && m_monsterState != MonsterState.DEAD && RoleControl.m_pIns.m_bDash)
		{
			BeAttack();
			return;
		}

		if(RoleDistance() < 7.0f && RoleDistance() > 0 && m_monsterState != MonsterState.DEAD &&
		   RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling)
		{
			BeAttack();
			RoleLogic.m_pIns.AddFever();
			return;
		}

		if (m_monsterState == MonsterState.IDLE)
		{
			if(roleInAttackRange(m_monsterType))
			{
				m_monsterState = MonsterState.ATTACK;

				m_animation["attack"].speed = m_attackAnimationSpeed;

				if(m_monsterType == MonsterType.Skeleton)
				{
					m_animation["attack"].wrapMode = WrapMode.Once; 
					m_animation.CrossFade("attack");
				}
				else if(m_monsterType == MonsterType.Bet)
				{
					// The Bet plays its attack with the clip's own wrap mode, while a Skeleton's
					// attack is set to play once.
					m_animation.Play("attack");
				}
			}
		}
		else if(m_monsterState == MonsterState.ATTACK)
		{
			if(m_monsterType == MonsterType.Bet)
			{
				// A Bet flies forward at 6 units per second and sinks at 3 per second while above
				// the ground. From 3 units up, it reaches the ground after about one second, give
				// or take one frame's step.
				m_Root.position += transform.forward*Time.deltaTime*6;
				if(m_Root.position.y > m_groundHeight)
				{
					m_Root.position -= transform.up*Time.deltaTime*3;
				}
			}
		}
		else if(m_monsterState == MonsterState.DEAD)
		{

		}
	}

	/// <summary>
	/// Both range bounds are exclusive. A hero level with the monster (distance 0) or already past
	/// it (negative distance) never triggers an attack.
	/// </summary>
	bool roleInAttackRange(MonsterType inType)
	{
		if(inType == MonsterType.Skeleton)
		{
			if(RoleDistance() < 13 && RoleDistance()>0 && !RoleControl.m_pIns.m_bDead)
			{
				return true;
			}
			return false;
		}
		else if(inType == MonsterType.Bet)
		{
			if(RoleDistance() < 30 && RoleDistance()>0 && !RoleControl.m_pIns.m_bDead)
			{
				return true;
			}
			return false;
		}
		return false;
	}

	public void SetRoadObject(GameObject obj)
	{
		m_roadObj = obj;
	}

	/// <summary>
	/// Holds the die clip on its last frame, plays "fly" on the parent's Animation, marks the
	/// monster DEAD, and spawns an effect at the parent's position. This method does not check for
	/// DEAD itself; the LateUpdate callers do that check.
	/// </summary>
	public void BeAttack()
	{
		m_animation["die"].speed = m_dieAnimationSpeed;
		m_animation["die"].wrapMode = WrapMode.ClampForever; 
		m_animation.CrossFade("die");

		GameObject rootObj = transform.parent.gameObject;
		Animation anim = (Animation)(rootObj.GetComponent(typeof (Animation)));
		anim.Play("fly");

		m_monsterState = MonsterState.DEAD; 
		
		GameObject obj = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_PICK);
		obj.transform.position = rootObj.transform.position;
		SoundController.m_pIns.PlaySoundByName("Hit");
		GameUIController.m_pIns.m_GhostKill++;
	}

	/// <summary>
	/// Both positions are taken into the current road's local space before subtracting. For
	/// example, hero z 10 and monster z 14 give 4, which is inside dash range. Infinity on another
	/// road fails every "&lt;" range test.
	/// </summary>
	public float RoleDistance()
	{
        if (m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
        {
            return Mathf.Infinity;
        }

        Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
        Vector3 rolePos = roadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);

        Vector3 monsterPos = roadTransform.InverseTransformPoint(gameObject.transform.position);
        return monsterPos.z - rolePos.z;
	}

	/// <summary>
	/// Gives the same result as RoleDistance, and also logs both z values and shows them in the
	/// debug text.
	/// </summary>
	public float DebugRoleDistance()
	{
		if(m_roadObj.name != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name)
		{
			return Mathf.Infinity;
		}

		Transform roadTransform = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 rolePos = roadTransform.InverseTransformPoint(RoleControl.m_pIns.transform.position);
		
		Vector3 monsterPos = roadTransform.InverseTransformPoint(gameObject.transform.position);
		
		Debug.Log("rolePos  "+ rolePos.z + "MonPos  "+ monsterPos.z);
		TouchScreenInput.m_DebugDistanceText = "" + rolePos.z + "  " + monsterPos.z;
		return monsterPos.z - rolePos.z;
	}


	public bool CanbeAttack()
	{
		if(m_monsterState == MonsterState.DEAD)
		{
			return false;
		}
		
		return true;
	}

	void _event_Attack_Damage()
	{
		if(m_monsterState == MonsterState.DEAD)
		{
			return;
		}

		// The hit window is symmetric, so the hero is still hurt after passing the monster by up
		// to 13 units.
		if(RoleDistance() < 13 && RoleDistance()>-13 && !RoleControl.m_pIns.m_bDead)
		{
			Debug.LogWarning("Monster Hit Hero, Monster Name: " + 
			                 transform.parent.parent.gameObject.name);
			RoleControl.m_pIns.PlayHurtAnim();
		}
	}

	void _event_AttackEnd()
	{
		if(m_monsterState == MonsterState.DEAD)
		{
			return;
		}

		// Back in IDLE, the next LateUpdate can start another attack if the hero is still in
		// range.
		m_monsterState = MonsterState.IDLE;
		m_animation["idle"].speed = m_idleAnimationSpeed;
		m_animation["idle"].wrapMode = WrapMode.Loop;
		m_animation.Play("idle");
		Debug.Log("ATTACK  END  "+ Time.deltaTime + transform.parent.parent.gameObject.name);
	}
}
