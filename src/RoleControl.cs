/*
 * Moves and animates a runner character, driven by an outside caller through CallUpdate rather
 * than Unity's Update. Each frame it checks for death, applies gravity and jumping, moves forward
 * at a rate scaled by SpeedManager, adds tilt steering, then moves the CharacterController and
 * checks for turns and tutorial tips. Commands arrive through DispatchCommand. A jump or attack
 * requested mid-action is held in m_nextAction and handed back to TouchScreenInput when the jump
 * lands or the action animation ends. A turn is stored by turnCmd and carried out later by
 * ReachTurnPoint, while dashing picks its turns on its own; collisions route damage and death
 * through RoleLogic.
 */
using UnityEngine;
using System;

public class RoleControl : MonoBehaviour {

	/// <summary>
	/// Set in Awake; this class and others reach the single role through it.
	/// </summary>
	public static RoleControl m_pIns = null;

	private Animation m_animation;
	private CharacterController m_controller;
	/// <summary>
	/// Flags from the latest Move call; IsGrounded reads them, so grounding always reflects the
	/// previous move.
	/// </summary>
	private CollisionFlags m_collisionFlags;
	
	/// <summary>
	/// Last accepted tilt reading; it only changes when a new reading differs by more than
	/// Common.ACCELERATION_DELTA_THRESHOLD.
	/// </summary>
	private float m_horizontalAccLast;
	
	private float m_runAnimationSpeed = 1.200f;
	private float m_jumpAnimationSpeed = 1.000f;
	private float m_attackAnimationSpeed = 1.0f;
	
	/// <summary>
	/// Scales run and jump clip speeds, but not attack or hurt speeds set from
	/// m_attackAnimationSpeed; a new ratio only applies the next time a clip speed is assigned.
	/// </summary>
	private float m_animSpeedRatio = 1.0f;
	
	private bool m_bControllable = true;
	private bool m_bCanJump = true;
	private float m_verticalSpeed;
	private bool m_bIsJumping;
	private bool m_bIsJumpingReachApex;
	public bool m_bHorizontalMove = true;
	private bool m_bCommandJump;
	public bool m_bDash = false;
	public bool m_bDead = false;

	public CharacterState m_characterState = CharacterState.Running;
	
	/// <summary>
	/// Pending turn; turnCmd or a dash sets it, and ReachTurnPoint consumes it and resets it to
	/// none.
	/// </summary>
	ROLE_ACTION m_turnAction = ROLE_ACTION.ACTION_NONE;
	public ROLE_ACTION m_nextAction = ROLE_ACTION.ACTION_NONE;

	public float m_runSpeed = 14f;
	private float m_horizontalSpeed = 10f;
	private float m_jumpHeight = 3f;
	
	/// <summary>
	/// Starts at -1 so the first jump is never held back; ApplyJumping does nothing for 0.05 s
	/// after each takeoff.
	/// </summary>
	private float m_fLastJumpTime = -1f;
	private float m_fJumpRepeatTime = 0.050f;
	
	private float m_gravity = 30.0f;
	
	private Vector3 m_moveDirection = Vector3.zero;
	
	/// <summary>
	/// Returns the role to the start pose facing world forward; m_animation must already be bound
	/// by Awake.
	/// </summary>
	public void Reset()
	{
		transform.position = Common.START_POS;
		transform.localRotation = Quaternion.identity;
		m_moveDirection = transform.TransformDirection(Vector3.forward);
		m_bDead = false;
		m_bDash = false;
		m_bCommandJump = false;
		Shadow.m_pIns.SetRenderEnable(true);
		InitAnim();
		
		m_turnAction = ROLE_ACTION.ACTION_NONE;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
	}
	public void InitAnim()
	{
		m_characterState = CharacterState.Running;
		
		m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["run"].wrapMode = WrapMode.Loop;
		
		m_animation.Play("run");
	}
	
	public void Revive()
	{
		if (TutorialManager.m_pIns.m_Enable)
		{
			RoleLogic.m_pIns.ChangeTutorialHero();
		}
		else
		{
			RoleLogic.m_pIns.LogicInfoInit();
		}

		
		// The role is placed 3 units along the current road piece's forward axis from that piece's
		// origin.
		CreateRoadInfo roadInfo = SceneBuilder.m_pIns.GetCurrentRoad();
		
		RoleControl.m_pIns.transform.position = roadInfo.m_Obj.transform.position + roadInfo.m_Obj.transform.forward * 3.0f;
		
		// The ray starts at y 50 and reaches 100 units down, so ground between y 50 and y -50 can
		// be found; the first hit in the returned array tagged Road sets the height.
		Ray ray = new Ray(new Vector3(transform.position.x, 50, transform.position.z), new Vector3(0, -1.0f, 0));
		foreach (RaycastHit hit in Physics.RaycastAll(ray, 100))
		{
			if (hit.collider.gameObject.tag == "Road")
			{
				transform.position = new Vector3(transform.position.x, hit.point.y, transform.position.z);
				break;
			}
		}	
		
		// Height is then raised or lowered by the road shape; an unknown shape only logs and keeps
		// the raycast height.
		RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		switch (info.m_shapeType)
		{
		case RoadShapeType.ROAD_LOW:
			RoleControl.m_pIns.transform.position  += new Vector3(0, Common.Enemy_Low_Road_Y_Adjust, 0);
			break;
		case RoadShapeType.ROAD_WALL:
			RoleControl.m_pIns.transform.position += new Vector3(0, Common.Enemy_Normal_Road_Y_Adjust, 0);
			break;
		case RoadShapeType.ROAD_HIGH:
			RoleControl.m_pIns.transform.position += new Vector3(0, Common.Enemy_High_Road_Y_Adjust, 0);
			break;
		default:
			Debug.Log("Error ShapeType in Revive, ShapeType:" + info.m_shapeType);
			break;
		}
		
		m_bDead = false;
		m_bDash = false;
		m_bCommandJump = false;
		m_verticalSpeed = 0;
		m_bIsJumping = false;
		Shadow.m_pIns.SetRenderEnable(true);
		
		
		m_characterState = CharacterState.Running;		
		m_animation.Play("run");
		
		m_turnAction = ROLE_ACTION.ACTION_NONE;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
		
		// A revived role starts with its clips frozen; ContinueAnim must be called to set them
		// going again.
		RoleControl.m_pIns.PauseAnim();
		
	}
	
	/// <summary>
	/// Speed 0 freezes the three clips in place; ContinueAnim restores the same speeds.
	/// </summary>
	public void PauseAnim()
	{
		m_animation["jump"].speed = 0f;
		m_animation["run"].speed = 0f;
		m_animation["attack1"].speed = 0f;
	}
	public void ContinueAnim()
	{
		m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
		m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["attack1"].speed = m_attackAnimationSpeed;
	}
	
	void Awake()
	{	
		m_pIns = this;
		
		m_moveDirection = transform.TransformDirection(Vector3.forward);
		
		RefreshAnimation();
	}
	
	
	public void RefreshAnimation()
	{
		// Components are looked up again on every call, so calling this again binds whatever
		// Animation the children hold at that moment.
		m_animation = (Animation)GetComponentInChildren(typeof(Animation));
		if (!m_animation)
		{
			Debug.LogWarning("Missing the Animtion on the Character");
		}

		
		m_controller = (CharacterController)GetComponent(typeof(CharacterController));
		if (!m_controller) {
			Debug.LogWarning("Missing the Character Controller on the Character");
		}
		
		m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
		m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
		m_animation["attack1"].speed = m_attackAnimationSpeed;
	}
	
	/// <summary>
	/// The order matters: UpdateIsDead first, so a fall below y -5 stops movement this frame.
	/// Gravity runs before jumping because ApplyGravity zeroes vertical speed on the ground, and
	/// ApplyJumping can then set the launch speed without it being overwritten.
	/// </summary>
	public void CallUpdate()
	{
		if(GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}
		UpdateIsDead();
 		
		if (!m_bControllable || m_bDead)
		{
			return;
		}		

		ApplyGravity();
       
		ApplyJumping();
		
		Vector3 lastPos = transform.position;
         // Example: run speed 14 and a SpeedManager speed of 1.5 give 21 units/s forward; at
         // deltaTime 0.02 that is 0.42 units, plus the vertical part.
         Vector3 move = m_moveDirection * m_runSpeed * SpeedManager.m_pIns.speed + new Vector3(0, m_verticalSpeed, 0f);
		move *= Time.deltaTime;
		
		move = UpdateHorizontalMove(move);
		
		// Only the horizontal part counts toward distance, so jumping and falling add nothing.
		Vector3 flatMove = move;
		flatMove.y = 0f;
		GameUIController.m_pIns.m_Distance += flatMove.magnitude;
		GameUIController.m_pIns.UpdateGameNumberDisplay();
		
		m_collisionFlags = m_controller.Move(move);
		
		// Both the old and new positions are passed, so a dash can detect crossing a turn area
		// within one frame.
		ReachTurnPoint(lastPos);
		
		CheckTutorialEvent(lastPos);
		
    }
	
	public float getRoleSpeed()
	{
    	return m_runSpeed * SpeedManager.m_pIns.speed; 	
	}
	
	void ApplyGravity ()
	{
		if (m_bControllable == false)
			return;

		// The apex is marked once per jump, on the first frame vertical speed is no longer
		// positive.
		if (m_bIsJumping && !m_bIsJumpingReachApex && m_verticalSpeed <= 0.0f)
		{
			m_bIsJumpingReachApex = true;
			DidJumpReachApex();
		}
		
		if (IsGrounded ())
		{
			m_verticalSpeed = 0.0f;
		}
        else
        {
			// With gravity 30, vertical speed drops by 30 units/s each second in the air.
			m_verticalSpeed -= m_gravity * Time.deltaTime;
        }
	}
	
	void ApplyJumping ()
	{
		// Inside the 0.05 s after takeoff, neither landing nor a new jump is processed.
		if (m_fLastJumpTime + m_fJumpRepeatTime > Time.time)
		{
			return;
		}
		
		if (IsGrounded ())
		{
			// Landing: the role goes back to running, any queued command is released, and a
			// landing effect is attached to the role, shifted 0.2 back on its local z.
			if(m_characterState == CharacterState.Jumping)
			{
				m_verticalSpeed = 0f;
				m_bIsJumping = false;
				m_characterState = CharacterState.Running;

				m_animation["run"].speed = m_runAnimationSpeed * m_animSpeedRatio;
				m_animation["run"].wrapMode = WrapMode.Loop;
			
				m_animation.Play("run");
				
				EnableLastCommand();
				
				GameObject eff = PrefabInterface.m_pIns.PlayEffectOneShot(1, transform.position);
				
				eff.transform.parent = this.transform;
				eff.transform.localPosition -= new Vector3(0f, 0f, 0.2f);
			}
			// A jump command waits in m_bCommandJump until the first grounded frame outside the
			// repeat window.
			if (m_bCanJump == true && m_bCommandJump == true)
			{
				m_verticalSpeed = Common.CalculateJumpVerticalSpeed(m_jumpHeight, m_gravity);
				DidJump();
			}
		}
	}
	void DidJumpReachApex()
	{
	}
	
	void DidJump()
	{
		// Clearing m_bCommandJump here makes each command produce exactly one jump.
		m_bIsJumping = true;
		m_bIsJumpingReachApex = false;
		m_fLastJumpTime = Time.time;
		m_bCommandJump = false;
		
        m_characterState = CharacterState.Jumping;
        
		m_animation["jump"].speed = m_jumpAnimationSpeed * m_animSpeedRatio;
		m_animation["jump"].wrapMode = WrapMode.Once;
		m_animation.CrossFade("jump");
		
		RoleLogic.m_pIns.m_CurrentAnimEvent.m_bKilling = false;
	}
	

	
	/// <summary>
	/// True only when the last Move touched something below.
	/// </summary>
	bool IsGrounded ()
	{
		return (m_collisionFlags & CollisionFlags.CollidedBelow) != 0;
	}
	
	
	void CheckTutorialEvent(Vector3 lastPos)
	{
		if (!TutorialManager.m_pIns.m_Enable)
			return;
		
		if (null == SceneBuilder.m_pIns)
		{	
			return;
		}
		Transform current = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		// Both positions are converted into the current road piece's local space, which the
		// RoadInfo checks work in.
		Vector3 pos = current.InverseTransformPoint(this.gameObject.transform.position);
		Vector3 lPos = current.InverseTransformPoint(lastPos);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return;
		}

		// A turn tip takes priority over the jump tip when both are within 20 units.
		if (roadInfo.ReachObjectDistanceFromTurnPoint(lPos, pos, 20.0f))
		{
			if (roadInfo.m_type == RoadType.ROAD_LEFT)
			{
				TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
			}
			else if (roadInfo.m_type == RoadType.ROAD_RIGHT)
			{
				TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
			}
		}
		else if (roadInfo.ReachObjectDistanceFromBlocks(lPos, pos, 20.0f))
		{
			TutorialManager.m_pIns.ProcessMessage(TUTORIAL_MESSAGE.SHOW_TIP_UP);
		}
	}
	
	/// <summary>
	/// Carries out a pending turn once the role is in position, and returns true only when a turn
	/// happens. Without a dash, the role must be inside the turn area now and the requested
	/// direction must match the road type. With a dash, it only needs to have crossed the area
	/// between the two positions; it is snapped to the area centre and the direction comes from the
	/// road.
	/// </summary>
	bool ReachTurnPoint(Vector3 lastPos)
	{
		if (m_turnAction == ROLE_ACTION.ACTION_NONE && m_bDash == false)
		{
			return false;
		}
		if (null == SceneBuilder.m_pIns)
		{	
			return false;
		}
		Transform current = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 pos = current.InverseTransformPoint(this.gameObject.transform.position);
		Vector3 lPos = current.InverseTransformPoint(lastPos);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return false;
		}

		if (m_bDash)
		{
			if (roadInfo.BPassTurnArea(lPos, pos))
			{
				pos = roadInfo.GetTurnAreaCenter(pos);
			}
			else
			{
				return false;
			}
		}
		else if (roadInfo.BInTurnArea(pos) == false)
		{
			return false;
		}

		
		if (Common.TURN_MATCH_ROAD(roadInfo.m_type, m_turnAction) == false && m_bDash == false)
		{
			return false;
		}
		if (m_bDash )
		{
			transform.position = current.TransformPoint(pos);
			if (roadInfo.m_type == RoadType.ROAD_LEFT)
			{
				m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
			}
			else if (roadInfo.m_type == RoadType.ROAD_RIGHT)
			{
				m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
			}
			else if (roadInfo.m_type == RoadType.ROAD_BOTH_TURN)
			{
				// Range(0, 2) on ints returns 0 or 1, so a two-way road sends a dash either way
				// with equal odds.
				int randIndex = UnityEngine.Random.Range(0, 2);
				if (randIndex == 0)
				{
					m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
				}
				else
				{
					m_turnAction = ROLE_ACTION.ACTION_TURN_RIGHT;
				}
			}
			else
			{
				Debug.LogError("Dash Turn Error");
				m_turnAction = ROLE_ACTION.ACTION_TURN_LEFT;
			}
		}
		
		DeathControl.m_pIns.m_HeroSyncDeathTurning = true;
		DeathLogic.m_pIns.HeroTurningMsg(m_turnAction);
		
		SoundController.m_pIns.PlaySoundByName("Turning");
		
		// LargerThanTurnMax can change pos through ref; the role is moved only when it reports
		// true.
		if (roadInfo.LargerThanTurnMax(ref pos))
		{
			transform.position = current.TransformPoint(pos);
		}
		
		float rotation = 0.0f;
		SceneBuilder.m_pIns.MoveToDirection(m_turnAction);
		
		// Any action other than a left turn rotates +90 degrees.
		if (m_turnAction == ROLE_ACTION.ACTION_TURN_LEFT)
		{
			rotation = -90.0f;
		}
		else
		{
			rotation = 90.0f;
		}
			
		Quaternion turnRotation = Quaternion.AngleAxis(rotation, Vector3.up);
		// Rotation is applied on top of the current local rotation, and m_moveDirection follows
		// the new forward so later moves head down the new road.
		gameObject.transform.localRotation = gameObject.transform.localRotation * turnRotation;

		m_moveDirection = transform.forward;
		
		m_turnAction = ROLE_ACTION.ACTION_NONE;
		return true;
	}
	
	
	/// <summary>
	/// Adds sideways steering to this frame's move. In the Windows editor, A or D shifts 0.05 units
	/// per frame with no deltaTime scaling. Other platforms that are neither Android nor iPhone get
	/// no steering, and neither do phones while m_bHorizontalMove is false.
	/// </summary>
	private Vector3 UpdateHorizontalMove(Vector3 move)
	{
		if (Application.platform == RuntimePlatform.WindowsEditor )
		{
			if (Input.GetKey(KeyCode.A))
			{
				move -= transform.right * 0.05f;
				return move;
			}
			else if (Input.GetKey(KeyCode.D))
			{
				move += transform.right * 0.05f;
				return move;
			}
		}
		if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
		{
			return move;
		}
		
		if (m_bHorizontalMove == false)
		{
			return move;
		}
		float ax = -Input.acceleration.x;
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
				ax = -Input.acceleration.x;
		}
		
		
		// The reading is clamped, then used only if it moves far enough from the last accepted
		// value, which filters out small jitter.
		float accelerationX = Mathf.Clamp(ax, -1 * Common.ACCELERATION_RANGE, Common.ACCELERATION_RANGE);
		float smoothingFilter = accelerationX - m_horizontalAccLast;
		if( Mathf.Abs(smoothingFilter) > Common.ACCELERATION_DELTA_THRESHOLD )
		{
			m_horizontalAccLast = accelerationX;
		}
		
		// The tilt maps to a target lateral position from -1 to 1 across the road; for example, an
		// accepted value of 0.2 gives -0.6.
		float gx = -1 * m_horizontalAccLast * 3;
		gx = Mathf.Clamp(gx, -1.0f, 1.0f);
		
		if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			gx = -1.0f;
		}

		
		Vector3 targetOffset = new Vector3(gx, 0, 0);
		
		
		Transform current = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 pos = current.InverseTransformPoint(this.gameObject.transform.position);
		
		// Turns the target into an offset from the current road-local x; at x 0.4 and target -0.6
		// the offset is -1.0. It is then rotated into world space using the role's own rotation.
		targetOffset.x = targetOffset.x - pos.x;
		
		targetOffset = transform.TransformDirection(targetOffset);
		
		Vector3 direction = targetOffset;
		direction.Normalize();
		
		
		float SensitivityRate = GameUIController.m_pIns.m_SensitivityRate;
		
		// Sensitivity never goes below 0.1, so steering cannot stop completely.
		if (SensitivityRate < 0.1)
		{
			SensitivityRate = 0.1f;
		}
		
		Debug.Log("Input.accelerationX:" + Input.acceleration.x + "  Input.accelerationY:" + Input.acceleration.y);
		// Step length is 10 × sensitivity × deltaTime, for example 0.2 at sensitivity 1 and dt
		// 0.02. It is capped at the remaining offset so the role does not overshoot; a zero offset
		// normalizes to zero and gives no step.
		Vector3 deltaMove = (direction * (m_horizontalSpeed * SensitivityRate)) * Time.deltaTime;
		if (deltaMove.magnitude > targetOffset.magnitude)
		{
			deltaMove = targetOffset;
		}
		
		
		move += deltaMove;
		
		return move;
	}
	
	
	public void DispatchCommand(ROLE_ACTION act)
	{
		// A dead role ignores all commands until Reset or Revive clears m_bDead.
		if (m_bDead)
		{
			return;
		}
		
		
        switch (act)
        {
			case ROLE_ACTION.ACTION_NONE:
				{
				}
				break;
			case ROLE_ACTION.ACTION_JUMP:
				{
					jumpCmd();
	
				}
				break;
			case ROLE_ACTION.ACTION_TURN_LEFT:
				{
					turnCmd(act);
		
				}
				break;
			case ROLE_ACTION.ACTION_TURN_RIGHT:
				{
					turnCmd(act);
		
				}
				break;
			
			case ROLE_ACTION.ACTION_ATTACK:
				{
						attackCmd();
				}
				break;
           	default:
				break;
       	}
	}
	private void turnCmd(ROLE_ACTION action)
	{
		// During a dash the turn direction comes from the road, so manual turns are ignored. A
		// later valid command overwrites an earlier pending one.
		if (null == SceneBuilder.m_pIns || m_bDash == true)
		{
			return;
		}
		
		Transform current = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform;
		Vector3 pos = current.InverseTransformPoint(this.gameObject.transform.position);
		RoadInfo roadInfo = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		if (roadInfo == null)
		{
			return;
		}
		if (!roadInfo.BCanCommandTurn(pos))
		{
			return;
		}

		m_turnAction = action;
	}
	
	private void jumpCmd()
	{
		if(m_characterState == CharacterState.Jumping)
		{
			// Only the first command queued during an action is kept; later ones are dropped.
			if(m_nextAction == ROLE_ACTION.ACTION_NONE )
			{
				m_nextAction = ROLE_ACTION.ACTION_JUMP;
			}
			
			return;
		}
		
		m_bCommandJump = true;
		RoleLogic.m_pIns.PlayHeroSound("Jump");
		
		
	}	
	private void attackCmd()
	{
	
		// Attacks start only from running; in any other state the attack is queued.
		if(m_characterState != CharacterState.Running)
		{			
			if(m_nextAction == ROLE_ACTION.ACTION_NONE )
			{
				m_nextAction = ROLE_ACTION.ACTION_ATTACK;
			}
			
			return;	
		}
		
		string AttackAnim = RoleLogic.m_pIns.GetAttackAnim();
		
		if (!TutorialManager.m_pIns.m_Enable)
		{
			if (RoleLogic.m_pIns.m_RoleType == RoleType.MAN_MAGICIAN)
			{
				if (AttackAnim == "attack1")
				{
					// Invoke calls the callback by name after the delay, so these strings must
					// match the method names below.
					this.Invoke("callbackMagicIce", 0.2f);
				}
				else if (AttackAnim == "attack2")
				{
					this.Invoke("callbackMagicFire", 0.5f);
				}
				else if (AttackAnim == "attack3")
				{
					this.Invoke("callbackMagicHoly", 0.5f);
				}
			}
		}
		
		// The clip plays once, and the role stays Attacking until _event_Animation_End puts it
		// back to running.
		m_animation[AttackAnim].speed = m_attackAnimationSpeed;
		m_animation[AttackAnim].wrapMode = WrapMode.Once;		
		m_animation.Play(AttackAnim);
		
		m_characterState = CharacterState.Attacking;
		
		// In the tutorial, every role type uses the WeaponTrailControl trail.
		if (TutorialManager.m_pIns.m_Enable)
		{
			WeaponTrailControl.m_pIns.StartRenderTrail();
		}
		else
		{
			switch (RoleLogic.m_pIns.m_RoleType)
			{
				case RoleType.MAN_HERO:
					WeaponTrailControl.m_pIns.StartRenderTrail();
					break;
				case RoleType.GIRL_HERO:
					GirlWeaponTrailControl.m_pIns.StartRenderTrail();
					break;
				case RoleType.GIRL_DANCER:
					DancerTrailControl.m_pIns.StartRenderTrail();
					break;
				case RoleType.MAN_MAGICIAN:
					MagicianTrailControl.m_pIns.StartRenderTrail();
					break;
			}
		}
	}
	
	void callbackMagicFire()
	{
		// The effect spawns ahead of wherever the role stands when the delay ends, not where the
		// attack began.
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_FIRE,
			transform.position + transform.forward * 8.0f, Quaternion.identity);
	}
	void callbackMagicIce()
	{
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_ICE,
			transform.position + transform.forward * 10.0f, Quaternion.identity);
	}
	void callbackMagicHoly()
	{
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_HOLY,
			transform.position + transform.forward * 8.0f, Quaternion.identity);
		EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_MAGICIAN_HOLY,
			transform.position + transform.forward * 13.0f, Quaternion.identity);
	}
	
	/// <summary>
	/// Passes the queued command back to TouchScreenInput and clears it; this is called on landing
	/// and when an action animation ends.
	/// </summary>
	void EnableLastCommand()
	{
		if(m_nextAction == ROLE_ACTION.ACTION_NONE )
		{
		 	return;
		}
		else
		{				
			TouchScreenInput.m_pIns.SetLastCommand(m_nextAction);				
			m_nextAction = ROLE_ACTION.ACTION_NONE;
		}	
	}
	public void _event_Animation_End()
	{
		// Landing from a jump is handled in ApplyJumping, so a jump state is left alone here.
		if (m_characterState == CharacterState.Jumping)
		{
			return;
		}
		
		m_characterState = CharacterState.Running;
     
		PlayRunAnim();
		
		EnableLastCommand();
	}
	
	public void PlayHurtAnim()
	{
		// Hurt only registers while running, not dashing and not dead; the hurt clip loops at run
		// speed.
		if (m_characterState != CharacterState.Running || 
			m_bDash == true || 
			m_bDead == true)
		{
			return;
		}
		
		m_animation["hurt"].speed = m_runAnimationSpeed * m_animSpeedRatio; 
		m_animation["hurt"].wrapMode = WrapMode.Loop;
		m_animation.CrossFade("hurt");
		
		if (m_characterState == CharacterState.Attacking)
		{
			m_characterState = CharacterState.Running;
		}
		
		//add for effect
		GameObject eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
		eff.transform.position = this.gameObject.transform.position;
		eff.transform.parent = this.gameObject.transform; 

		RoleLogic.m_pIns.BeAttack(DEATH_TYPE.MONSTER);
	}
	
	public void PlayRunAnim()
	{
		InitAnim();
	}
	
	public CharacterState getCharacterState()
	{
		return m_characterState;
	}
	
	public void SetAnimSpeedRatio(float ratio)
	{
		m_animSpeedRatio = ratio;
	}
	
	public void enterDeath(DEATH_TYPE inDeathType)
	{
		// Clears jump and queued input, then parks the role at Common.ROLE_DEAD_POS; m_bDead stops
		// CallUpdate movement and DispatchCommand.
		m_bIsJumping = false;
		m_bCommandJump = false;
		m_nextAction = ROLE_ACTION.ACTION_NONE;
		m_bDead = true;
        transform.position = Common.ROLE_DEAD_POS;
        
		SpeedManager.m_pIns.SetEnable(false);
        Shadow.m_pIns.SetRenderEnable(false);		
		
		
		GameUIController.m_pIns.EnterDeath(inDeathType);
		RoleLogic.m_pIns.EnterDeath();
	}
	
	void UpdateIsDead()
	{
		// Falling below y -5 counts as a BURN death, and the camera is fixed in place.
		if (transform.position.y < -5f && m_bDead == false)
		{
			enterDeath(DEATH_TYPE.BURN);
			CameraFocus.m_pIns.FixCamera();
		}
	}
	
	void OnTriggerEnter(Collider other) 
	{ 
		print("OnTriggerEnter");
	        if( other.gameObject.tag == "Enemy")
	        {
	             PlayHurtAnim();
			   
	        }
	}
	
	void OnControllerColliderHit(ControllerColliderHit hit) 
	{
		// Touching an off-road building kills the role, guarded so a dead role is not killed
		// again.
		if (hit.gameObject.layer == Common.OFF_ROAD_BUILDING_COLLIDER && !m_bDead)
		{
			CameraFocus.m_pIns.StartShake();
			this.enterDeath(DEATH_TYPE.BLOCK);
		}
		if (hit.gameObject.layer == Common.ROAD_BLOCK_COLLIDER)
		{
			if (m_bDead)
			{
				return;
			}
			
			RoadHelpCollider helpCollider = (RoadHelpCollider)hit.collider.gameObject.GetComponent(typeof(RoadHelpCollider));

			
			// Each road block damages the role only once: its RoadHelpCollider flag is set and its
			// collider is disabled before damage is applied.
			if (helpCollider.GetBeHit() == true)
			{
				return;
			}
			
			helpCollider.SetBeHit(true);
			hit.collider.enabled = false;
			RoleLogic.m_pIns.BeAttack(DEATH_TYPE.BLOCK);
			
			//add for effect
			GameObject eff = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_BLOOD);
			eff.transform.position = this.gameObject.transform.position;
			eff.transform.parent = this.gameObject.transform; 
		}
	}	
	
	
}
