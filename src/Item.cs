/*
 * Picked-up items are created from an Item_Type by ItemManager.AddItem, started at once with
 * BeginItem, and kept in a list that ItemManager.Update ticks each call until EndAllItem ends and
 * clears them all. Item levels come from PlayerPrefs, with Common.ProfileOne as the default. Only
 * the magnet times itself, pausing with the game and ending after its duration; dash, treasure and
 * spin act once in BeginItem. BeCanCreateItem spaces item creation by road ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item
{
	public Item_Type m_Type;
	public int m_Level;
	protected float m_fDuration;
	protected bool m_bEnd = false;
	protected float m_timer = 0.0f;
	public Item(Item_Type type){m_Type = type;}
	public virtual void BeginItem(){}
	public virtual void EndItem(){}
	public virtual void Update(){}
}

public class Item_Magnet : Item
{
	// The magnet picked up last: only its end turns the attraction off.
	static Item_Magnet m_Last;
	public Item_Magnet(Item_Type type) : base(type)
	{
		Init();
	}
	void Init()
	{
		m_Level = PlayerPrefs.GetInt("ITEM_Magnet", Common.ProfileOne);
		m_fDuration = Common.ItemMagnetTime(m_Level);
		m_bEnd = false;
		m_timer = 0.0f;
	}
	public override void BeginItem()
	{
		m_Last = this;
		RoleLogic.m_pIns.SetEnableSorbCoin(true);
	}
	public override void EndItem()
	{
		m_timer = 0.0f;
		m_bEnd = true;
		// Overlapping magnets: if A is taken, then B, and A's timer expires first, m_Last is B, so
		// attraction stays on until B ends.
		if (m_Last != this)
		{
			return;
		}
		RoleLogic.m_pIns.SetEnableSorbCoin(false);
	}
	public override void Update()
	{
		if (m_bEnd)
		{
			return;
		}
		// Paused frames add no time, so the duration counts only unpaused play.
		if (GameUIController.m_pIns.m_PauseGame)
		{
			return;
		}
		m_timer += Time.deltaTime;
		// Strict comparison: with a duration of 10, the item ends on the first frame whose
		// accumulated time exceeds 10.
		if (m_timer > m_fDuration)
		{
			EndItem();
			return;
		}
	}
}

public class Item_Dash : Item
{
	public Item_Dash(Item_Type type) : base(type)
	{
		Init();
	}
	void Init()
	{
		m_Level = PlayerPrefs.GetInt("ITEM_Dash", Common.ProfileOne);
		m_fDuration = Common.ItemDashTime(m_Level);
		m_bEnd = false;
		m_timer = 0.0f;
	}
	public override void BeginItem()
	{
		RoleLogic.m_pIns.SetFeverValue(0);
		SpeedManager.m_pIns.StartDash(m_fDuration);
		// Marked ended straight away, since the dash's duration is handed to SpeedManager rather
		// than timed here.
		m_bEnd = true;
	}
}

/// <summary>
/// 宝箱物品类 吃了宝箱之后会获得金币奖励
/// </summary>
public class Item_Treasure : Item
{
	private int m_CoinNum;
	public Item_Treasure(Item_Type type) : base(type)
	{
		Init();
	}
	void Init()
	{
		m_Level = PlayerPrefs.GetInt("ITEM_TreasureBox", Common.ProfileOne);
		m_CoinNum = Common.ItemTreasureCoinNum(m_Level);
		m_timer = 0.0f;
	}
	public override void BeginItem()
	{
		GameUIController.m_pIns.ShowRewardCoinTip(m_CoinNum);
		// Coins go straight onto the UI controller's running count, then the display is refreshed.
		GameUIController.m_pIns.m_CoinNum += m_CoinNum;
		GameUIController.m_pIns.UpdateGameNumberDisplay();
		m_bEnd = true;
	}
}

/// <summary>
/// 转盘物品类 吃了之后增加老虎机的转动次数
/// </summary>
public class Item_Spin : Item
{
	int m_SpinNum = 1;
	public Item_Spin(Item_Type type) : base(type)
	{
		Init();
	}
	void Init()
	{
		m_SpinNum = Common.ItemSpinNum;
		m_timer = 0.0f;
	}
	public override void BeginItem()
	{
		UI_SlotMachine.m_pIns.AddSpinNum(m_SpinNum);
	}
}

public class ItemManager
{
	/// <summary>
	/// Holds every item added since the last EndAllItem, including ones that have already ended.
	/// </summary>
	List<Item> m_ItemList;
	public ItemManager()
	{
		m_ItemList = new List<Item>();
		m_bSorbCoin = false;
	}
	public void AddItem(Item_Type type)
	{
		Item item = null;
		if (type == Item_Type.Item_Magnet)
		{
			item = new Item_Magnet(type);
		}
		else if (type == Item_Type.Item_Dash)
		{
			item = new Item_Dash(type);
		}
        else if (type == Item_Type.Item_Treasure)
        {
            item = new Item_Treasure(type);
        }
        else if (type == Item_Type.Item_Spin)
        {
            item = new Item_Spin(type);
        }
		else
		{
			// Any other Item_Type also yields a magnet, so item is never null when BeginItem runs.
			item = new Item_Magnet(type);
		}
		// The effect starts before the item joins the list, in the same call as the pickup.
		item.BeginItem();
		m_ItemList.Add(item);
	}

	public void Update()
	{
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			m_ItemList[i].Update();
		}
	}
	public void EndAllItem()
	{
		for (int i = 0; i < m_ItemList.Count; i++)
		{
			m_ItemList[i].EndItem();
		}
		m_ItemList.Clear();
		// Resetting the spacing gate and m_bSorbCoin here lets the next run start fresh.
		m_LastCoinRoad = -1;
		m_bSorbCoin = false;
	}
	/// <summary>
	/// -1 means no road has been accepted since construction or the last EndAllItem.
	/// </summary>
	int m_LastCoinRoad = -1;
	public bool m_bSorbCoin = false;
	/// <summary>
	/// Accepts the first road after a reset, then only roads more than 6 past the last accepted
	/// one; e.g. after 10 is accepted, 16 is refused and 17 is accepted and becomes the new base.
	/// </summary>
	public bool BeCanCreateItem(int roadID)
	{
		if (m_LastCoinRoad == -1)
		{
			m_LastCoinRoad = roadID;
			return true;
		}
		
		if (roadID > m_LastCoinRoad + 6)
		{
			m_LastCoinRoad = roadID;
			return true;
		}
		return false;
	}
}
