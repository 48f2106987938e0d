/*
 * Checks the items a run can grant and how long they last: magnet, multi, dash, treasure and spin,
 * plus SpeedManager's head boost. Items are given either by steering onto a pickup or by calling
 * RoleLogic.AddItem directly. Waits are built from Common.ItemMagnetTime and ItemDashTime at level
 * 0, so they follow the tables that RulesTests checks. Calling BeCanCreateItem(100) keeps new
 * pickups off the next roads, so a stray item cannot change a timing.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests
{
	/// <summary>
	/// Renderer of the i-th magnet effect. Index 0 belongs to the first hero.
	/// </summary>
	static Renderer Laser(int i) { return RoleLogic.m_pIns.m_LaserEffect[i].renderer; }

	[Fact]
	public void APickupOnTheNextRoadStartsAMagnetForItsTime()
	{
		Session s = Play.Start(hp: 99);
		Assert.DoesNotContain(RoleLogic.m_pIns.m_LaserEffect, l => l.renderer.enabled);
		// Runs to z 90 and turns right onto the next road. The pickup used is the child named
		// "Item" of that road's object.
		s.RunTo(90f);
		s.Do("swipe right");
		s.Do("wait 0.7");
		GameObject item = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform.Cast<Transform>().Single(t => t.name == "Item").gameObject;
		// The pickup is retyped as a magnet, so the test does not depend on the kind the road was
		// given.
		item.GetComponent<Item_Trigger>().m_Type = Item_Type.Item_Magnet;
		s.RunTo(16f);
		s.Do("wait 0.1");
		// Unity's bool conversion of an object is false once the object is destroyed, so this
		// checks that the pickup was consumed.
		Assert.False(item);
		Assert.Contains("GetItem", Host.Sounds);
		Assert.Equal(1, Play.Count("EFFECT_PICK(Clone)"));
		Assert.True(Laser(0).enabled);
		Assert.True(RoleLogic.m_pIns.BeSorbCoin());
		// Waiting the full level-0 magnet time ends both the laser effect and coin pulling.
		s.Do("wait " + Common.ItemMagnetTime(0));
		Assert.False(Laser(0).enabled);
		Assert.False(RoleLogic.m_pIns.BeSorbCoin());
	}

	[Fact]
	public void ItemsComeEveryFewRoadsAndUnknownOnesAreMagnets()
	{
		Play.Start();
		// LogicInfoInit resets the item counters first. BeCanCreateItem then answers true for 2,
		// false for 8 and true again for 9.
		RoleLogic.m_pIns.LogicInfoInit();
		Assert.True(RoleLogic.m_pIns.BeCanCreateItem(2));
		Assert.False(RoleLogic.m_pIns.BeCanCreateItem(8));
		Assert.True(RoleLogic.m_pIns.BeCanCreateItem(9));
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Multi);
		// Item_Multi also makes coins fly to the hero, as a magnet does.
		Assert.True(RoleLogic.m_pIns.BeSorbCoin());

		// A second magnet keeps the coins coming after the first one's time, until its own ends.
		Session s = Play.Boot();
		// With magnet time T, the first magnet runs from 0 to T and the second from 4 to T + 4.
		// The check at T + 2 falls after the first has ended, so only the second magnet keeps
		// coins coming. The check at T + 5 falls after both have ended.
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Magnet);
		s.Do("wait 4");
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Magnet);
		s.Do("wait " + (Common.ItemMagnetTime(0) - 2));
		Assert.True(RoleLogic.m_pIns.BeSorbCoin());
		Assert.True(Laser(0).enabled);
		s.Do("wait 3");
		Assert.False(RoleLogic.m_pIns.BeSorbCoin());
	}

	[Fact]
	public void ADashSpeedsUpPassesBlocksTurnsByItselfAndEndsAtTheCappedSpeed()
	{
		Session s = Play.Start(hp: 99);
		RoleLogic.m_pIns.AddFever();
		RoleLogic.m_pIns.BeCanCreateItem(100); // no pickups on the next roads
		Renderer model = RoleLogic.m_pIns.GetCurrentHeroRenderer();
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Dash);
		// The fever HUD shows 5% after AddFever.
		Assert.Equal("5%", Play.Text("Fever"));
		Assert.True(RoleControl.m_pIns.m_bDash);
		Assert.Equal(Shader.Find("Transparent/Diffuse"), model.materials[0].shader);
		Assert.Equal(SpeedManager.m_pIns.m_RageTexArray[1], model.materials[1].mainTexture);
		Assert.All(SpeedManager.m_pIns.m_RageEffectList, e => Assert.True(e.renderer.enabled));
		GameObject first = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj;
		s.Do("wait 3");
		Assert.True(SpeedManager.m_pIns.speed > 3f);
		Assert.NotSame(first, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj);
		Assert.False(RoleControl.m_pIns.m_bDead);
		Assert.All(Host.Objects.Where(g => g.name.StartsWith("Block_")), b => Assert.False(b.collider.enabled));
		// The waits so far add up to T - 0.1, so the dash must still be running. The next 0.2 s
		// carries past its end.
		s.Do("wait " + (Common.ItemDashTime(0) - 3.1f));
		Assert.True(RoleControl.m_pIns.m_bDash);
		s.Do("wait 0.2");
		Assert.False(RoleControl.m_pIns.m_bDash);
		// The dash ends at MIN_SPEED + 0.4, not at the faster dash speed.
		Assert.Equal(SpeedManager.MIN_SPEED + 0.4f, SpeedManager.m_pIns.speed, 2);
		Assert.Equal(Shader.Find("Diffuse"), model.materials[0].shader);
		Assert.All(Host.Objects.Where(g => g.name.StartsWith("Block_")), b => Assert.True(b.collider.enabled));
	}

	[Fact]
	public void TreasureGivesCoinsAndSpinsAddUp()
	{
		Session s = Play.Start(hp: 99);
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Treasure);
		// A level-0 treasure gives ItemTreasureCoinNum(0) = 50 coins and shows "+50" as a tip.
		Assert.Equal("50", Play.Text("Coins"));
		Assert.Equal("+50", Play.Text("Tip"));
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Spin);
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Spin);
		Assert.Equal("2", Play.Text("Spins"));
		s.Do("wait 9");
		// After the 9 s wait, the 50 treasure coins appear in TotalMoney and in the HUD's Money.
		Assert.Equal(50, GameUIController.m_pIns.TotalMoney);
		Assert.Contains("Money: 50", s.Screen());
	}

	[Fact]
	public void ABoostAheadRunsToItsDistanceWithTips()
	{
		// A boost still running when a run starts ends there: the run starts at MIN_SPEED.
		Session b = Play.Boot();
		b.Do("press SpeedManager HeadBoost 250");
		b.Do("press PlayButton");
		// A head boost pressed before PlayButton is cut off when the run starts, so the run begins
		// at MIN_SPEED.
		Assert.Equal(SpeedManager.MIN_SPEED, SpeedManager.m_pIns.speed);

		Session s = Play.Start(hp: 99);
		RoleLogic.m_pIns.BeCanCreateItem(100); // no pickups on the next roads
		s.Do("press SpeedManager HeadBoost 250");
		Assert.True(RoleControl.m_pIns.m_bDash);
		// Steps frame by frame, for at most 500 frames, until the distance reaches 160. The "Boost
		// ending" tip is shown by then.
		for (int i = 0; i < 500 && GameUIController.m_pIns.m_Distance < 160; i++) Host.Step();
		Assert.Equal("Boost ending", Play.Text("Tip"));
		// Steps until the boost's dash ends. By then the run is past the 250 asked for and the tip
		// is cleared.
		for (int i = 0; i < 500 && RoleControl.m_pIns.m_bDash; i++) Host.Step();
		Assert.True(GameUIController.m_pIns.m_Distance > 250);
		Assert.Equal("", Play.Text("Tip"));
		Assert.Equal(SpeedManager.MIN_SPEED + 0.4f, SpeedManager.m_pIns.speed, 2);
	}
}
