using System.Linq;
using UnityEngine;
using Xunit;

public class FlowTests
{
	[Fact]
	public void ReviveOnALowRoadRunsOnAndTheRunCountsOnce()
	{
		// Play.Start gives ROLE1_HP its default of 1, so the first block on this road kills the
		// hero within the 4 s wait.
		Session s = Play.Start(RoadID.ROAD_LOW_RIGHT);
		s.Do("wait 4");
		Assert.Contains("panel: DeathPanel", s.Screen());
		s.Do("press ReviveButton");
		Assert.Contains("panel: GamePanel", s.Screen());
		Assert.False(RoleControl.m_pIns.m_bDead);
		// Right after the revive the run animation is frozen at speed 0. The 2.9 s wait then
		// checks that the hero stands at z 3 in the road's space.
		Assert.Equal(0f, ((Animation)RoleControl.m_pIns.GetComponentInChildren(typeof(Animation)))["run"].speed);
		s.Do("wait 2.9");
		Assert.Equal(3f, Play.OnRoad.z, 2);
		s.Do("wait 1");
		Assert.False(RoleControl.m_pIns.m_bDead);
		// Removing the z part leaves only x and y, so the hero is centred (x 0) at height -0.2 on
		// the road.
		Assert.Equal(new Vector3(0, -0.2f, 0), Play.OnRoad - new Vector3(0, 0, Play.OnRoad.z));

		// Dead again at the block: one game, and the records hold the run's figures.
		s.Do("wait 3");
		// The second death is at the same block. A revive does not start a new game, so
		// TOTAL_GAMES stays at 1.
		Assert.True(RoleControl.m_pIns.m_bDead);
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_GAMES"));
		// The saved total is compared as a string because Play.Text returns the TextMesh text.
		Assert.Equal(Play.Text("Distance"), PlayerPrefs.GetInt("TOTAL_DISTANCE").ToString());
	}

	[Fact]
	public void ChangingHeroSwitchesModelStatsTrailVoiceAndMagnet()
	{
		Session s = Play.Start(hp: 99);
		// ROLE2_HP is set before the change so that the HUD shows the second hero's HP (2) and not
		// ROLE1_HP's 99.
		PlayerPrefs.SetInt("ROLE2_HP", 2);
		s.Do("press Hero ChangeHero 1");
		Assert.True(RoleLogic.m_pIns.GirlHeroModel.active);
		Assert.False(RoleLogic.m_pIns.MaleHeroModel.active);
		Assert.Equal("2", Play.Text("HP"));
		s.Do("swipe up");
		// The jump sound follows the hero: Hero2_Jump here, and Hero1_Jump for the first hero in
		// the tutorial test.
		Assert.Equal("Hero2_Jump", Host.Sounds.Last());
		s.Do("wait 1");
		s.Do("tap");
		Assert.True(GirlWeaponTrailControl.m_pIns.renderer.enabled);
		RoleLogic.m_pIns.AddItem(Item_Type.Item_Magnet);
		// The magnet effect also follows the hero. Index 1 belongs to the second hero and index 0
		// to the first, which ItemTests checks through Laser(0).
		Assert.True(RoleLogic.m_pIns.m_LaserEffect[1].renderer.enabled);
		Assert.False(RoleLogic.m_pIns.m_LaserEffect[0].renderer.enabled);
	}

	[Fact]
	public void TheTutorialShowsTipsUsesItsHeroAndHoldsTheSpeed()
	{
		Session s = Play.Boot();
		s.Do("press Hero ChangeHero 1");
		SceneBuilder.m_pIns.m_FirstRoad = RoadID.ROAD_WALL_RIGHT;
		PlayerPrefs.SetInt("ITEM_USE_DOUBLE_SOUL", 1);
		s.Do("press PlayButton");
		// A stored double-soul item is neither applied nor used up in the tutorial; the stored
		// value stays 1.
		Assert.False(GameUIController.m_pIns.m_BuffDoubleSoul);
		Assert.Equal(1, PlayerPrefs.GetInt("ITEM_USE_DOUBLE_SOUL"));
		MonsterManager.m_pIns.RemoveMonster(SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name);
		Assert.Equal("3", Play.Text("HP"));
		Assert.True(RoleLogic.m_pIns.MaleHeroModel.active);
		s.Do("wait 0.2");
		Assert.True(TutorialManager.m_pIns.m_TipUp.active);
		s.Do("swipe up");
		Assert.Equal("Hero1_Jump", Host.Sounds.Last());
		s.RunTo(58f);
		Assert.True(TutorialManager.m_pIns.m_TipRight.active);
		Assert.False(TutorialManager.m_pIns.m_TipUp.active);
		s.Do("wait 1");
		Assert.True(TutorialManager.m_pIns.m_TipRight.active);
		// In a normal run the speed rises by m_spDelta each second (see RunTests). Here it is
		// still MIN_SPEED after more than a second.
		Assert.Equal(SpeedManager.MIN_SPEED, SpeedManager.m_pIns.speed);
	}

	[Fact]
	public void DeathRunsBehindAndFlinchesAtAttacks()
	{
		Session s = Play.Start(hp: 99);
		s.Do("wait 1");
		Transform death = DeathControl.m_pIns.transform;
		// The death figure keeps exactly m_Distance behind the hero along the hero's forward
		// direction.
		Assert.Equal(Play.Hero.position - Play.Hero.forward * DeathControl.m_pIns.m_Distance, death.position);
		Animation anim = (Animation)death.GetComponentInChildren(typeof(Animation));
		Assert.True(anim.IsPlaying("run"));
		// A tap (attack) switches the death figure to "hurt" within 0.1 s, and it is back to "run"
		// 0.6 s later.
		s.Do("tap");
		s.Do("wait 0.1");
		Assert.True(anim.IsPlaying("hurt"));
		s.Do("wait 0.6");
		Assert.True(anim.IsPlaying("run"));
	}

	[Fact]
	public void ThePauseButtonHoldsTheRunAndItsInputUntilClickedAgain()
	{
		Session s = Play.Start();
		// While paused, the swipe and tap below do not move the hero during the second that
		// passes.
		s.Do("press PauseButton");
		Vector3 at = Play.Hero.position;
		s.Do("swipe up");
		s.Do("tap");
		s.Do("wait 1");
		Assert.Equal(at, Play.Hero.position);
		s.Do("press PauseButton");
		s.Do("wait 1");
		// After unpausing, the hero covers more than 10 units in 1 s at the same height. The jump
		// swiped during the pause is not replayed, and no sound plays at all.
		Assert.True(Play.Hero.position.z > at.z + 10);
		Assert.Equal(at.y, Play.Hero.position.y, 3);
		Assert.Empty(Host.Sounds);
	}
}
