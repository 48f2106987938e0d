using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The HUD, the saved money and the run's flow: start, death and revive, reached through m_pIns.
/// </summary>
public class GameUIController : MonoBehaviour
{
	public static GameUIController m_pIns = null;

	public bool m_PauseGame = false;
	public float m_Distance = 0;
	public int m_CoinNum = 0;
	public int m_GhostKill = 0;
	public float m_SensitivityRate = 0.5f;
	public bool m_BuffDoubleSoul = false;
	public UIPanelManager m_PanelManager;
	public float m_ReviveDelay = 3f;
	public float m_TipTime = 2f;

	// HUD texts
	public TextMesh m_DistanceText;
	public TextMesh m_CoinText;
	public TextMesh m_HPText;
	public TextMesh m_HPShopText;
	public TextMesh m_AttackText;
	public TextMesh m_SoulText;
	public TextMesh m_FeverText;
	public TextMesh m_MoneyText;
	public TextMesh m_TipText;

	// What this run has already added to each record, so a death after a revive adds only what is new.
	private Dictionary<string, int> m_Banked = new Dictionary<string, int>();

	void Awake()
	{
		m_pIns = this;
		ProfileManager.GetSingleton().Init();
	}

	void Start()
	{
		m_SensitivityRate = PlayerPrefs.GetFloat("SETTING_SENSITIVITY", m_SensitivityRate);
		UpdateMoneyDisplay();
		m_PanelManager.BringIn("InitPanel");
	}

	public int TotalMoney
	{
		get { return PlayerPrefs.GetInt("TOTAL_MONEY", Common.ProfileZero); }
		set { PlayerPrefs.SetInt("TOTAL_MONEY", value); }
	}

	public void UpdateGameNumberDisplay()
	{
		m_DistanceText.text = ((int)m_Distance).ToString();
		m_CoinText.text = m_CoinNum.ToString();
	}

	public void UpdateHPDisplay(int hp)
	{
		m_HPText.text = hp.ToString();
	}

	public void UpdateHPShopDisplay(int hp)
	{
		m_HPShopText.text = hp.ToString();
	}

	public void UpdateAttackDisplay(int attack)
	{
		m_AttackText.text = attack.ToString();
	}

	public void UpdateSoulDisplay(int soul)
	{
		m_SoulText.text = soul.ToString();
	}

	public void UpdateFeverRatio(float ratio)
	{
		m_FeverText.text = (int)(ratio * 100 + 0.5f) + "%";
	}

	public void UpdateMoneyDisplay()
	{
		m_MoneyText.text = TotalMoney.ToString();
	}

	public void ShowRewardCoinTip(int num)
	{
		m_TipText.text = "+" + num;
		Invoke("HideTip", m_TipTime);
	}

	public void HeadBoostNearEnd()
	{
		m_TipText.text = "Boost ending";
	}

	public void HeadBoostEnd()
	{
		HideTip();
	}

	void HideTip()
	{
		m_TipText.text = "";
	}

	// One more of the power-up in its stock; index is its place in the shop.
	public void AddItem(Item_Type type, int index)
	{
		string key = "ITEM_USE_DOUBLE_COINS";
		if (type == Item_Type.Item_DoubleSoul)
		{
			key = "ITEM_USE_DOUBLE_SOUL";
		}
		else if (type == Item_Type.Item_BoostAhead)
		{
			key = "ITEM_USE_BOOST_AHEAD";
		}
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, Common.ProfileZero) + 1);
	}

	// Start button: a fresh run from the start area.
	public void StartGame()
	{
		TutorialManager.m_pIns.m_Enable = PlayerPrefs.GetInt("SETTING_TUTORIAL", Common.ProfileTrue) == Common.ProfileTrue;
		SceneBuilder.m_pIns.ResetRoad();
		if (TutorialManager.m_pIns.m_Enable)
		{
			RoleLogic.m_pIns.ChangeTutorialHero();
		}
		else
		{
			RoleLogic.m_pIns.LogicInfoInit();
		}
		// A plain run uses a Double Soul from the stock when there is one.
		int doubleSoul = PlayerPrefs.GetInt("ITEM_USE_DOUBLE_SOUL", Common.ProfileZero);
		m_BuffDoubleSoul = !TutorialManager.m_pIns.m_Enable && doubleSoul > 0;
		if (m_BuffDoubleSoul)
		{
			PlayerPrefs.SetInt("ITEM_USE_DOUBLE_SOUL", doubleSoul - 1);
		}
		RoleControl.m_pIns.Reset();
		DeathControl.m_pIns.transform.localRotation = Quaternion.identity;
		SpeedManager.m_pIns.Reset(true);
		CameraFocus.m_pIns.m_bFixed = false;

		m_Distance = 0;
		m_CoinNum = 0;
		m_GhostKill = 0;
		m_Banked.Clear();
		UpdateGameNumberDisplay();

		SceneStartObj.m_pIns.ResetAnimDoorBreak();
		SceneStartObj.m_pIns.SetActive(true);
		SceneStartObj.m_pIns.SetFirstRoadActive(true);
		SceneStartObj.m_pIns.PlayAnimDoorBreak();

		m_PanelManager.BringIn("GamePanel");
		TouchScreenInput.m_pIns.m_bStart = true;
	}

	// Revive button on the death panel: back on the current road, the run goes on after a countdown.
	public void Revive()
	{
		RoleControl.m_pIns.Revive();
		CameraFocus.m_pIns.m_bFixed = false;
		m_PanelManager.BringIn("GamePanel");
		Invoke("ResumeRun", m_ReviveDelay);
	}

	// Pause button on the game panel: holds the run and its input until it is clicked again.
	public void PauseGame()
	{
		m_PauseGame = !m_PauseGame;
		TouchScreenInput.m_pIns.pauseTime();
	}

	void ResumeRun()
	{
		RoleControl.m_pIns.ContinueAnim();
		SpeedManager.m_pIns.Pause(false);
		TouchScreenInput.m_pIns.m_bStart = true;
	}

	public void EnterDeath(DEATH_TYPE type)
	{
		Debug.Log("EnterDeath " + type);
		TouchScreenInput.m_pIns.Reset();

		AddRecord("TOTAL_MONEY", m_CoinNum);
		UpdateMoneyDisplay();

		AddRecord("TOTAL_GAMES", 1);
		AddRecord("TOTAL_DISTANCE", (int)m_Distance);
		AddRecord("TOTAL_COINS", m_CoinNum);
		AddRecord("TOTAL_GHOST_KILL", m_GhostKill);
		KeepBest("SINGLE_HIGHSCORE", (int)m_Distance + m_CoinNum);
		KeepBest("SINGLE_LONGEST_RUN", (int)m_Distance);
		KeepBest("SINGLE_MOST_COINS", m_CoinNum);
		KeepBest("SINGLE_GHOST_KILL", m_GhostKill);

		m_PanelManager.BringIn("DeathPanel");
	}

	void AddRecord(string key, int num)
	{
		int banked;
		m_Banked.TryGetValue(key, out banked);
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, Common.ProfileZero) + num - banked);
		m_Banked[key] = num;
	}

	void KeepBest(string key, int num)
	{
		if (num > PlayerPrefs.GetInt(key, Common.ProfileZero))
		{
			PlayerPrefs.SetInt(key, num);
		}
	}
}
