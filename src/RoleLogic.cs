/*
 * Holds the hero's stats (HP, attack, soul and fever) and picks which of four hero models is
 * active. LogicInfoInit loads HP, attack and soul from PlayerPrefs under keys prefixed with the
 * role's ID, pushes them to the UI, resets fever, then activates the matching model and
 * animation-event set. Other scripts reach this object through the static m_pIns set in Awake.
 * Start calls LogicInfoInit, so GameUIController.m_pIns and RoleControl.m_pIns must already exist
 * by then. Kills raise fever in proportion to soul, and GetAttackAnim chains up to three attack
 * clips within a 1.5-second window.
 */
using UnityEngine;

public class RoleLogic : MonoBehaviour {

	private int m_HP;
	/// <summary>
	/// Besides being shown in the UI, this caps how far the attack combo in GetAttackAnim can
	/// chain.
	/// </summary>
	private int m_Attack;
	private int m_Soul;
	private int m_Money;
	private int m_Fever;
	private string m_ID = "ROLE1";
	private ItemManager m_ItemManager = new ItemManager();

	public RoleType m_RoleType = RoleType.MAN_HERO;

	/// <summary>
	/// Time of the last chained attack; GetAttackAnim compares the current time against it plus 1.5
	/// s.
	/// </summary>
	public float m_fLastAttackTime;
	private AttackLevel m_attackLevel;

	/// <summary>
	/// Indexed in role order: male, girl, dancer, magician. SetEnableSorbCoin writes all four
	/// entries.
	/// </summary>
	public GameObject[] m_LaserEffect;

	public GameObject m_RolePosObj;
	public GameObject MaleHeroModel;
	public GameObject GirlHeroModel;
	public GameObject DancerHeroModel;
	public GameObject MageHeroModel;

	public Renderer MaleHeroRenderer;
	public Renderer GirlHeroRenderer;
	public Renderer DancerHeroRenderer;
	public Renderer MageHeroRenderer;
	public RoleAnimEvent m_CurrentAnimEvent;
	/// <summary>
	/// Uses the same 0 to 3 role order as the models, and needs at least four entries.
	/// </summary>
	public RoleAnimEvent[] m_RoleAnimEvents;

	public static RoleLogic m_pIns = null;
	private void Awake()
	{
		m_pIns = this;
	}

	// Use this for initialization
	void Start () {
		LogicInfoInit();
	}
	
	// Update is called once per frame
	void Update () {
		if(GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}

		m_ItemManager.Update();
	}

	public Renderer GetCurrentHeroRenderer()
	{
		switch(m_RoleType)
		{
		case RoleType.MAN_HERO:
			return MaleHeroRenderer;
		case RoleType.GIRL_HERO:
			return GirlHeroRenderer;
		case RoleType.GIRL_DANCER:
			return DancerHeroRenderer;
		case RoleType.MAN_MAGICIAN:
			return MageHeroRenderer;
		default:
			return MaleHeroRenderer;
		}
	}

	public void LogicInfoInit()
	{
		switch(m_RoleType)
		{
		case RoleType.MAN_HERO:
			m_ID = "ROLE1";
			break;
		case RoleType.GIRL_HERO:
			m_ID = "ROLE2";
			break;
		case RoleType.GIRL_DANCER:
			m_ID = "ROLE3";
			break;
		case RoleType.MAN_MAGICIAN:
			m_ID = "ROLE4";
			break;
		default:
			break;
		}

		// For example, the girl hero reads "ROLE2" + Common.HPID. A key with no saved value gives
		// Common.ProfileOne.
		string hpID     = m_ID + Common.HPID;
		string attackID = m_ID + Common.ATTACKID;
		string soulID   = m_ID + Common.SOULID;

		m_HP = PlayerPrefs.GetInt(hpID,Common.ProfileOne);
		GameUIController.m_pIns.UpdateHPDisplay(m_HP);
		GameUIController.m_pIns.UpdateHPShopDisplay(m_HP);

		m_Attack = PlayerPrefs.GetInt(attackID,Common.ProfileOne);
		GameUIController.m_pIns.UpdateAttackDisplay(m_Attack);

		m_Soul = PlayerPrefs.GetInt(soulID,Common.ProfileOne);
		GameUIController.m_pIns.UpdateSoulDisplay(m_Soul);

		m_Fever = Common.MIN_FEVER;
		UpdateFeverDisplay();

		InitRoleModel();
		// Any item still running is ended when the hero is set up or changed.
		m_ItemManager.EndAllItem();
	}

	public void InitRoleModel()
	{		
		switch(m_RoleType)
		{
		case RoleType.MAN_HERO:
            if (WeaponTrailControl.m_pIns != null)
            {
                WeaponTrailControl.m_pIns.InitWeaponTrail();
            }
			
			MaleHeroModel.SetActiveRecursively(true);
			GirlHeroModel.SetActiveRecursively(false);
			DancerHeroModel.SetActiveRecursively(false);
			MageHeroModel.SetActiveRecursively(false);
			m_CurrentAnimEvent = m_RoleAnimEvents[0];
			break;
		case RoleType.GIRL_HERO:
			if (GirlWeaponTrailControl.m_pIns != null)
			{
				GirlWeaponTrailControl.m_pIns.InitWeaponTrail();
			}
			
			MaleHeroModel.SetActiveRecursively(false);
			GirlHeroModel.SetActiveRecursively(true);
			DancerHeroModel.SetActiveRecursively(false);
			MageHeroModel.SetActiveRecursively(false);
			m_CurrentAnimEvent = m_RoleAnimEvents[1];
			break;
		case RoleType.GIRL_DANCER:
			if (DancerTrailControl.m_pIns != null)
			{
				DancerTrailControl.m_pIns.InitWeaponTrail();
			}
			
			MaleHeroModel.SetActiveRecursively(false);
			GirlHeroModel.SetActiveRecursively(false);
			DancerHeroModel.SetActiveRecursively(true);
			MageHeroModel.SetActiveRecursively(false);
			m_CurrentAnimEvent = m_RoleAnimEvents[2];
			break;
		case RoleType.MAN_MAGICIAN:
			if (MagicianTrailControl.m_pIns != null)
			{
				MagicianTrailControl.m_pIns.InitWeaponTrail();
			}
			
			MaleHeroModel.SetActiveRecursively(false);
			GirlHeroModel.SetActiveRecursively(false);
			DancerHeroModel.SetActiveRecursively(false);
			MageHeroModel.SetActiveRecursively(true);
			m_CurrentAnimEvent = m_RoleAnimEvents[3];
			break;
		default:
            if (WeaponTrailControl.m_pIns != null)
            {
                WeaponTrailControl.m_pIns.InitWeaponTrail();
            }

			MaleHeroModel.SetActiveRecursively(false);
			GirlHeroModel.SetActiveRecursively(true);
			DancerHeroModel.SetActiveRecursively(false);
			m_CurrentAnimEvent = m_RoleAnimEvents[0];

			break;
		}
		// Called after the model swap in every branch.
		RoleControl.m_pIns.RefreshAnimation();
	}

	public void ChangeHero(RoleType kRoleType)
	{
		m_RoleType = kRoleType;
		LogicInfoInit();
	}

	/// <summary>
	/// Uses fixed tutorial stats instead of PlayerPrefs and forces the male model, but leaves
	/// m_RoleType unchanged. PlayHeroSound therefore relies on the tutorial flag to choose the male
	/// voice.
	/// </summary>
	public void ChangeTutorialHero()
	{
		m_ID = "ROLE1";
		m_HP = Common.MAX_HP;
		GameUIController.m_pIns.UpdateHPDisplay(m_HP);
		GameUIController.m_pIns.UpdateHPShopDisplay(m_HP);
		
		m_Attack = Common.MAX_ATTACK;
		GameUIController.m_pIns.UpdateAttackDisplay(m_Attack);
		
		m_Soul = 1;
		GameUIController.m_pIns.UpdateSoulDisplay(m_Soul);
		
		m_Fever = Common.MIN_FEVER;
		UpdateFeverDisplay();

		MaleHeroModel.SetActiveRecursively(true);
		GirlHeroModel.SetActiveRecursively(false);
		DancerHeroModel.SetActiveRecursively(false);
		MageHeroModel.SetActiveRecursively(false);
		m_CurrentAnimEvent = m_RoleAnimEvents[0];
		RoleControl.m_pIns.RefreshAnimation();

        if (WeaponTrailControl.m_pIns != null)
        {
            WeaponTrailControl.m_pIns.InitWeaponTrail();
        }
	}

	public void AddFever()
	{
		// Random play hero talk
		Random.seed = (int)(Time.timeSinceLevelLoad * 1468f);
		int randomValue = Random.Range(0,100);
		if (randomValue > 65)
		{
			Random.seed = (int)(Time.timeSinceLevelLoad * 643f);
			int randomSound = Random.Range(0,3);
			Debug.Log("play which Random:" + randomSound);
			switch (randomSound)
			{
			case 0:
				PlayHeroSound("Cheer1");
				break;
			case 1:
				PlayHeroSound("Cheer2");
				break;
			case 2:
				PlayHeroSound("Cheer3");
				break;
			default:
				break;
			}
		}

		// A dash still plays the cheer check but adds no fever.
		if (RoleControl.m_pIns.m_bDash)
		{
			return;
		}
		if (GameUIController.m_pIns.m_BuffDoubleSoul)
		{
			// The double-soul buff doubles the gain. The result is then capped at MAX_FEVER.
			m_Fever += 2 * Common.FeverNum(m_Soul);
		}
		else
		{
			m_Fever += Common.FeverNum(m_Soul);
		}
		if (m_Fever >= Common.MAX_FEVER)
		{
			m_Fever = Common.MAX_FEVER;
		}
		UpdateFeverDisplay();
	}

	private void UpdateFeverDisplay()
	{
		// Cast to float; integer division would give 0 until the meter is full. Half of MAX_FEVER
		// gives 0.5.
		float ratio = (float)m_Fever/Common.MAX_FEVER;
		GameUIController.m_pIns.UpdateFeverRatio(ratio);
	}

	/// <summary>
	/// Clamps any input into the range MIN_FEVER to MAX_FEVER before updating the meter.
	/// </summary>
	public void SetFeverValue(int num)
	{
		m_Fever = num;

		if (m_Fever < Common.MIN_FEVER)
		{
			m_Fever = Common.MIN_FEVER;
		}
		else if(m_Fever > Common.MAX_FEVER)
		{
			m_Fever = Common.MAX_FEVER;
		}
		UpdateFeverDisplay();
	}

	/// <summary>
	/// Each hit costs exactly one HP. At zero or below the camera shakes and RoleControl enters
	/// death; otherwise a hurt sound plays. The UI is updated on both paths.
	/// </summary>
	public void BeAttack(DEATH_TYPE inDeathType)
	{
		m_HP --;
		if(m_HP <= 0)
		{
			Debug.LogWarning("BeKilled  "  + Time.time);
			CameraFocus.m_pIns.StartShake();
			RoleControl.m_pIns.enterDeath(inDeathType);
		}
		else
		{
			PlayHeroSound("BeAttack");
		}

        GameUIController.m_pIns.UpdateHPDisplay(m_HP);
	}

	public void EnterDeath()
	{
		PlayHeroSound("Death");
		m_ItemManager.EndAllItem();
	}

	/// <summary>
	/// Within 1.5 s of the last chained attack, the level steps None to attack1, One to attack2
	/// (needs m_Attack above 1), and Two to attack3 (needs m_Attack above 2), then wraps back to
	/// None. For example, with m_Attack 3, steady presses give attack1, attack2, attack3, attack1.
	/// A press after a longer gap always restarts at attack1.
	/// </summary>
	public string GetAttackAnim()
	{
		string attackAnim = "attack";

		if (m_fLastAttackTime + 1.5f > Time.time)
		{
			if (m_attackLevel == AttackLevel.Level_None)
			{
				SoundController.m_pIns.PlaySoundByName("Swing1");
				attackAnim              = "attack" + 1;
				m_attackLevel           = AttackLevel.Level_One;
			}
			else if(m_attackLevel == AttackLevel.Level_One && m_Attack > 1)
			{
				SoundController.m_pIns.PlaySoundByName("Swing2");
				attackAnim              = "attack" + 2;
				m_attackLevel           = AttackLevel.Level_Two;
			}
			else if(m_attackLevel == AttackLevel.Level_Two && m_Attack > 2)
			{
				SoundController.m_pIns.PlaySoundByName("Swing3");
				attackAnim              = "attack" + 3;
				m_attackLevel           = AttackLevel.Level_None;
			}
			else
			{
				m_attackLevel       = AttackLevel.Level_None;
				// This path returns attack1 with no sound, and it skips updating
				// m_fLastAttackTime.
				return attackAnim + 1;
			}
		}
		else
		{
			SoundController.m_pIns.PlaySoundByName("Swing1");
			attackAnim = "attack" + 1;
			m_attackLevel           = AttackLevel.Level_One;
		}


		// When the level's integer value equals m_Attack, the chain restarts on the next press.
		if (((int)m_attackLevel) == m_Attack)
		{
			m_attackLevel = AttackLevel.Level_None;
		}

		m_fLastAttackTime = Time.time;
		return attackAnim;
	}

	public void AddItem(Item_Type type)
	{
		m_ItemManager.AddItem(type);
	}

	/// <summary>
	/// Only the current role's laser follows the able flag, and the other three are switched off.
	/// An unlisted role leaves the renderers alone, but still sets the item flag.
	/// </summary>
	public void SetEnableSorbCoin(bool able)
	{
		switch(m_RoleType)
		{
		case RoleType.MAN_HERO:
			m_LaserEffect[0].renderer.enabled = able;
			m_LaserEffect[1].renderer.enabled = false;
			m_LaserEffect[2].renderer.enabled = false;
			m_LaserEffect[3].renderer.enabled = false;
			break;
		case RoleType.GIRL_HERO:
			m_LaserEffect[0].renderer.enabled = false;
			m_LaserEffect[1].renderer.enabled = able;
			m_LaserEffect[2].renderer.enabled = false;
			m_LaserEffect[3].renderer.enabled = false;
			break;
		case RoleType.GIRL_DANCER:
			m_LaserEffect[0].renderer.enabled = false;
			m_LaserEffect[1].renderer.enabled = false;
			m_LaserEffect[2].renderer.enabled = able;
			m_LaserEffect[3].renderer.enabled = false;
			break;
		case RoleType.MAN_MAGICIAN:
			m_LaserEffect[0].renderer.enabled = false;
			m_LaserEffect[1].renderer.enabled = false;
			m_LaserEffect[2].renderer.enabled = false;
			m_LaserEffect[3].renderer.enabled = able;
			break;
		default:
			break;
		}


		m_ItemManager.m_bSorbCoin = able;
	}

	public bool BeSorbCoin()
	{
		return m_ItemManager.m_bSorbCoin;
	}

	public bool BeCanCreateItem(int roadID)
	{
		return m_ItemManager.BeCanCreateItem(roadID);
	}

	/// <summary>
	/// The clip name is a role prefix plus soundName, for example "Dancer_" + "Death". The tutorial
	/// forces the "Hero1_" prefix.
	/// </summary>
	public void PlayHeroSound(string soundName)
	{
		string sHead = string.Empty;
		switch(m_RoleType)
		{
		case RoleType.MAN_HERO:
			sHead = "Hero1_";
			break;
		case RoleType.GIRL_HERO:
			sHead = "Hero2_";
			break;
		case RoleType.GIRL_DANCER:
			sHead = "Dancer_";
			break;
		case RoleType.MAN_MAGICIAN:
			sHead = "Magician_";
			break;
		default:
			sHead = "Hero1_";
			break;
		}

		if(TutorialManager.m_pIns.m_Enable)
		{
			sHead = "Hero1_";
		}

		SoundController.m_pIns.PlaySoundByName( sHead + soundName);
	}
}
