/*
 * Turns one finger, or the left mouse button off mobile, into role commands each frame. A drag
 * from the press point longer than SLIDE_DETERMINATION pixels becomes left, right or jump along
 * its dominant axis; a downward drag is only recorded. A release with no earlier response becomes
 * an attack. Update does nothing while paused or before m_bStart, replays a queued SetLastCommand
 * action instead of reading input, then ticks RoleControl and DeathControl.
 */
using UnityEngine;

/// <summary>
/// 手机触控输入类
/// 用以接收玩家的输入，包含左滑,右滑,跳,滑铲
/// 以及控制角色在屏幕左右边缘的移动
/// </summary>
public class TouchScreenInput : MonoBehaviour
{
	public static TouchScreenInput m_pIns;
	public static float SLIDE_DETERMINATION = 30.0f;
	public static float TOUCH_OUT_TIME = 1.0f;
	public static string m_DebugDistanceText = string.Empty;
	public static float X_Axis_Max;
	public static float X_Axis_Min;
	public static float Y_Axis_Max;
	public static float Y_Axis_Min;
	public Vector2 m_TouchStartPoint = Vector2.zero;			//触摸初始点
	public Vector2 m_LastTouchPoint = Vector2.zero;				//上一次触摸点
	public string m_InputType = "None";							//处理结果
	public bool m_bTouchRespond = false;						//是否响应了触摸操作
	public ROLE_ACTION m_lastAction;							//上一次动作
	public bool m_bUseLastAction = false;						//是否上一次的动作

	public int m_CoinNum = 0;									//吃金币
	public float m_Distance = 0;								//跑了多远
	public int m_KillNum = 0;									//杀怪数目

	bool m_bTouch = false;
	
	void Awake()
	{
		m_pIns = this;
		// Single touch keeps Input.touches[0] as the only finger read below.
		Input.multiTouchEnabled = false;
	}

	// Use this for initialization
	void Start() 
	{
		
	}
	
	// Update is called once per frame
	void Update()
	{
		if (GameUIController.m_pIns.m_PauseGame)
		{
			// Dropping m_bTouch here means a press held across the pause starts fresh afterwards
			// instead of firing the release attack.
			m_bTouch = false;
			return;
		}

		if (!m_bStart)
		{
			return;
		}

		// A queued action replaces input reading for exactly one frame.
		if (m_bUseLastAction)
		{
			RoleControl.m_pIns.DispatchCommand(m_lastAction);
			m_bUseLastAction = false;
		}
		else
		{
        	ProcessInput();
		}
        
        RoleControl.m_pIns.CallUpdate();
		
		DeathControl.m_pIns.CallUpdate();
	}

	public static int attNum;
	public bool m_bStart = false;
	public void Reset()
	{
		m_bStart = false;
	}

	float m_fMoveTimer = 0.0f;
	void ProcessInput()
	{
        if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			//处理触控输入
			if (Input.touches.Length == 0)
			{
				// A tap is a release with no slide dispatched: a 10-pixel drag then release
				// attacks, while a 40-pixel drag has already responded and doesn't.
				if (m_bTouch && !m_bTouchRespond)
				{
					m_InputType = "attack";
					RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
					m_TouchStartPoint = Vector2.zero;
					m_bTouchRespond = true;
				}
				m_TouchStartPoint = Vector2.zero;
				m_bTouchRespond = false;
				m_bTouch = false;
				m_fMoveTimer = 0.0f;
				RoleControl.m_pIns.m_bHorizontalMove = true;
				return;
			}
		}
		else
		{
			if (!Input.GetMouseButton(0))
			{
				if (m_bTouch && !m_bTouchRespond)
				{
					m_InputType = "attack";
					RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_ATTACK);
					m_TouchStartPoint = Vector2.zero;
					m_bTouchRespond = true;
				}
				m_TouchStartPoint = Vector2.zero;
				m_bTouchRespond = false;
				m_bTouch = false;
				m_fMoveTimer = 0.0f;
				RoleControl.m_pIns.m_bHorizontalMove = true;
				return;
			}
		}


		m_fMoveTimer += Time.deltaTime;
		// Horizontal movement is blocked during the first 0.2 s of a press, about 12 frames at 60
		// fps, and allowed again on release.
		if (m_fMoveTimer > 0.2f)
		{
			RoleControl.m_pIns.m_bHorizontalMove = true;
		}
		else
		{
			RoleControl.m_pIns.m_bHorizontalMove = false;
		}
		
		// The press point is recorded once, so later frames measure from it, not from the previous
		// frame.
		if (!m_bTouch)
		{
			m_bTouch = true;
			//保存触控初始点
			if (Application.platform == RuntimePlatform.Android ||
			    Application.platform == RuntimePlatform.IPhonePlayer)
			{
				m_TouchStartPoint = Input.touches[0].position;
			}
			else
			{
				m_TouchStartPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
		}
		//计算触控变化量
		Vector2 delta = Vector2.zero;
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			delta = Input.touches[0].position - m_TouchStartPoint;
		}
		else
		{
			delta = new Vector2(Input.mousePosition.x - m_TouchStartPoint.x, Input.mousePosition.y - m_TouchStartPoint.y);
		}

		// With the default 30, a (20, 20) drag has length about 28 and dispatches nothing yet.
		if (delta.magnitude < SLIDE_DETERMINATION)
		{
			return;
		}

		//处理变化量
		if (m_bTouchRespond)
		{
			return;
		}

		// Ties go vertical: a (40, -40) drag counts as down.
		if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
		{
			//左右移动
			if (delta.x > 0.0f)
			{
				//右移
				m_bTouchRespond = true;
				m_InputType = "right";
				RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_TURN_RIGHT);
			}
			else
			{
				//左移
				m_bTouchRespond = true;
				m_InputType = "left";
				RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_TURN_LEFT);
			}
		}
		else
		{
			//上下滑动
			if (delta.y > 0.0f)
			{
				m_bTouchRespond = true;
				m_InputType = "up";
				//跳起
				RoleControl.m_pIns.DispatchCommand(ROLE_ACTION.ACTION_JUMP);
			}
			else
			{
				//滑铲
				m_bTouchRespond = true;
                // Down only records the type and blocks the release attack; it dispatches no
                // command.
                m_InputType = "down";
			}
		}
	}
	
	/// <summary>
	/// Sets the last command.
	/// </summary>
	/// <param name="action">Action.</param>
	public void SetLastCommand(ROLE_ACTION action)
	{
		// A second call before that frame overwrites the first.
		m_bUseLastAction = true;
		m_lastAction = action;
	}

	public void pauseTime()
	{
		// Toggles only when timeScale is about 1 or about 0; any other scale, e.g. 0.5, is left
		// unchanged.
		if (Time.timeScale <= 1.001f && Time.timeScale > 0.999f)
		{
			Time.timeScale = 0.0f;
		}
		else if (Time.timeScale < 0.001f && Time.timeScale > -0.001f)
		{
			Time.timeScale = 1;
		}
	}

	void OnGUI()
	{
		// The Dash button is drawn only in the Windows editor; it sets the role's dash flag,
		// matches the help collider to it and turns on Common.Debug.
		if (Application.platform == RuntimePlatform.Android ||
		    Application.platform == RuntimePlatform.IPhonePlayer)
		{
			return;
		}
		else if (Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (GUI.Button(new Rect(180, 30, 100, 100), "Dash"))
			{
				RoleControl.m_pIns.m_bDash = true;
				SceneBuilder.m_pIns.EnableHelpCollider(RoleControl.m_pIns.m_bDash);
				Common.Debug = true;
			}
		}
	}
}
