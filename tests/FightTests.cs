/*
 * Checks combat: monster placement per road, tap combos by attack level, skeletons hurting the
 * hero, the attack button, passing a monster, the magician's spells and fever growth.
 * Monster(index) looks up the current road by its object name in MonsterManager.m_MonsterMap and
 * takes the MonsterControl under that entry. After changing role prefs, the tests call
 * RoleLogic.LogicInfoInit before relying on the new values.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FightTests
{
	static Animation HeroAnim { get { return (Animation)RoleControl.m_pIns.GetComponentInChildren(typeof(Animation)); } }

	static MonsterControl Monster(int index)
	{
		string road = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name;
		return (MonsterControl)MonsterManager.m_pIns.m_MonsterMap[road][index].GetComponentInChildren(typeof(MonsterControl));
	}

	[Fact]
	public void MonstersComeWithTheirRoadByDistance()
	{
		Session s = Play.Start(RoadID.ROAD_WALL_LEFT, hp: 99);
		string road = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name;
		Assert.Equal(2, MonsterManager.m_pIns.m_MonsterMap[road].Count);
		Assert.Equal(MonsterControl.MonsterType.Skeleton, Monster(1).m_monsterType);
		Vector3 local = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform.InverseTransformPoint(Monster(1).transform.position);
		// Measured in the road's local space, so the check holds however the road is placed in the
		// world.
		Assert.Equal(60f, local.z, 3);

		// Far into a run only bats come.
		GameUIController.m_pIns.m_Distance = 3500;
		s.RunTo(60f);
		s.Do("swipe left");
		s.Do("wait 1.5");
		Assert.NotEqual(road, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name);
		Assert.All(MonsterManager.m_pIns.m_MonsterMap[SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name],
			m => Assert.Equal(MonsterControl.MonsterType.Bet, ((MonsterControl)m.GetComponentInChildren(typeof(MonsterControl))).m_monsterType));
	}

	[Fact]
	public void TapsChainTheComboByAttackLevelAndKillWithinReach()
	{
		Session s = Play.Start(RoadID.ROAD_WALL_LEFT, hp: 99);
		PlayerPrefs.SetInt("ROLE1_ATTACK", 3);
		RoleLogic.m_pIns.LogicInfoInit();
		s.RunTo(21f);
		Renderer trail = WeaponTrailControl.m_pIns.renderer;
		Assert.False(trail.enabled);
		// At level 3 the combo runs attack1 to attack3 and wraps to attack1; each swing plays its
		// SwingN sound and shows the trail, which is off again 0.6 seconds later.
		foreach (int level in new[] { 1, 2, 3, 1 })
		{
			s.Do("tap");
			Assert.True(HeroAnim.IsPlaying("attack" + level));
			Assert.Equal("Swing" + level, Host.Sounds.Last());
			Assert.True(trail.enabled);
			s.Do("wait 0.6");
			Assert.False(trail.enabled);
		}
		Assert.Equal(MonsterControl.MonsterState.DEAD, Monster(0).m_monsterState);
		Assert.Equal(1, GameUIController.m_pIns.m_GhostKill);
		Assert.Equal("14%", Play.Text("Fever"));

		// At attack level 1 the chain never leaves attack1.
		PlayerPrefs.SetInt("ROLE1_ATTACK", 1);
		RoleLogic.m_pIns.LogicInfoInit();
		s.Do("wait 0.6");
		s.Do("tap");
		Assert.True(HeroAnim.IsPlaying("attack1"));
	}

	[Fact]
	public void SkeletonsHurtTheHeroUntilHeDies()
	{
		Session s = Play.Start(RoadID.ROAD_WALL_LEFT, hp: 2);
		// At 17 the first skeleton is already attacking; 0.3 seconds take HP from 2 to 1, and a
		// further second kills the hero with MONSTER logged as the cause.
		s.RunTo(17f);
		MonsterControl skeleton = Monster(0);
		Assert.Equal(MonsterControl.MonsterState.ATTACK, skeleton.m_monsterState);
		s.Do("wait 0.3");
		Assert.Equal("1", Play.Text("HP"));
		Assert.True(HeroAnim.IsPlaying("hurt"));
		Assert.Equal(1, Play.Count("EFFECT_BLOOD(Clone)"));
		s.Do("wait 1");
		Assert.True(RoleControl.m_pIns.m_bDead);
		Assert.Contains("EnterDeath MONSTER", Play.Log.ToString());
	}

	[Fact]
	public void TheAttackButtonStrikesTheNearestMonsterWithinReach()
	{
		Session s = Play.Start(RoadID.ROAD_WALL_LEFT, hp: 99);
		s.Do("press MonsterManager AttackMonster");
		Assert.True(Monster(0).CanbeAttack());
		s.RunTo(18f);
		// At 18 monster 0 is struck and can no longer be attacked, while monster 1 stays
		// attackable.
		s.Do("press MonsterManager AttackMonster");
		Assert.False(Monster(0).CanbeAttack());
		Assert.True(Monster(1).CanbeAttack());
		Assert.Equal("Hit", Host.Sounds.Last());
		Assert.Equal(1, Play.Count("EFFECT_PICK(Clone)"));
		s.Do("wait 0.1");
		Assert.True(((Animation)Monster(0).transform.parent.GetComponent(typeof(Animation))).IsPlaying("fly"));
		Assert.True(Monster(0).animation.IsPlaying("die"));

		// Past the dead one, the next live monster within reach is struck.
		Monster(1).transform.parent.position -= SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform.forward * 25f;
		s.RunTo(24f);
		s.Do("press MonsterManager AttackMonster");
		Assert.False(Monster(1).CanbeAttack());
	}

	[Fact]
	public void AMonsterThePassedHeroLeavesBehindIsNeitherStruckNorDashedDown()
	{
		Session s = Play.Start(RoadID.ROAD_WALL_LEFT, hp: 99);
		// At 40 the hero is already past monster 0, so neither the tap nor the dash may kill it.
		s.RunTo(40f);
		s.Do("tap");
		s.Do("wait 0.6");
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Dash);
		s.Do("wait 0.1");
		Assert.True(Monster(0).CanbeAttack());
		Assert.Equal(0, GameUIController.m_pIns.m_GhostKill);
	}

	[Fact]
	public void TheMagicianCastsASpellPerComboStep()
	{
		Session s = Play.Start(hp: 99);
		PlayerPrefs.SetInt("ROLE4_ATTACK", 2);
		// Hero 3 reads ROLE4_ATTACK, so level 2 allows a second combo step: ice on the first tap,
		// fire on the second.
		s.Do("press Hero ChangeHero 3");
		s.Do("tap");
		s.Do("wait 0.3");
		Assert.Equal(1, Play.Count("EFFECT_MAGICIAN_ICE(Clone)"));
		Assert.True(MagicianTrailControl.m_pIns.renderer.enabled);
		s.Do("wait 0.3");
		s.Do("tap");
		s.Do("wait 0.6");
		Assert.Equal(1, Play.Count("EFFECT_MAGICIAN_FIRE(Clone)"));
	}

	[Fact]
	public void FeverGrowsBySoulDoubledByADoubleSoulFromStockCappedAndNotWhileDashing()
	{
		Session s = Play.Boot();
		PlayerPrefs.SetInt("SETTING_TUTORIAL", 0);
		PlayerPrefs.SetInt("ITEM_USE_DOUBLE_SOUL", 1);
		s.Do("press PlayButton");
		// Starting the run takes the one double soul out of stock; fever then reads 23% after one
		// AddFever and 35% after another at ROLE1_SOUL 3.
		Assert.Equal(0, PlayerPrefs.GetInt("ITEM_USE_DOUBLE_SOUL"));
		RoleLogic.m_pIns.AddFever();
		Assert.Equal("23%", Play.Text("Fever"));
		PlayerPrefs.SetInt("ROLE1_SOUL", 3);
		RoleLogic.m_pIns.LogicInfoInit();
		RoleLogic.m_pIns.AddFever();
		Assert.Equal("35%", Play.Text("Fever"));
		for (int i = 0; i < 3; i++) RoleLogic.m_pIns.AddFever();
		Assert.Equal("100%", Play.Text("Fever"));
		RoleLogic.m_pIns.SetFeverValue(10);
		RoleControl.m_pIns.m_bDash = true;
		RoleLogic.m_pIns.AddFever();
		Assert.Equal("10%", Play.Text("Fever"));
	}
}
