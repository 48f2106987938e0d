/*
 * Plays runs to check the core game: boot and the saved profile, speed and distance, jumps, turns,
 * deaths from missed turns and blocks, and the objects that follow the hero. The last test calls
 * RoadInfo's turn geometry directly in road space, where the turn point lies at z 80 - ROAD_WIDTH.
 * The long waits rely on a run at 1 HP ending within 9 s when no turn is made.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class RunTests
{
	[Fact]
	public void BootWritesTheProfileOnceAndShowsTheHud()
	{
		// Both boots use the same prefs file, so TOTAL_MONEY set during the first session is what
		// the second boot shows.
		string prefs = Path.GetTempFileName();
		Session s = Play.Boot(prefs: prefs);
		Assert.Contains("panel: InitPanel", s.Screen());
		foreach (string shown in new[] { "HP: 1", "Attack: 1", "Soul: 1", "Fever: 5%", "Money: 0" })
			Assert.Contains(shown, s.Screen());
		PlayerPrefs.SetInt("TOTAL_MONEY", 700);
		s = Play.Boot(prefs: prefs);
		Assert.Contains("Money: 700", s.Screen());
		File.Delete(prefs);
	}

	[Fact]
	public void TheRunRampsSpeedAndCountsDistance()
	{
		Session s = Play.Start();
		Assert.Equal(SpeedManager.MIN_SPEED, SpeedManager.m_pIns.speed);
		Assert.Contains("panel: GamePanel", s.Screen());
		s.Do("wait 2");
		// Speed rises linearly: after 2 s it is MIN_SPEED + 2 · m_spDelta.
		Assert.Equal(SpeedManager.MIN_SPEED + 2 * SpeedManager.m_spDelta, SpeedManager.m_pIns.speed, 3);
		float distance = GameUIController.m_pIns.m_Distance;
		Assert.InRange(distance, 24f, 27f);
		// The first road runs straight along +z, so the hero's z is the start z plus the distance.
		// The HUD shows the distance truncated to an int.
		Assert.Equal(Common.START_POS.z + distance, Play.Hero.position.z, 2);
		Assert.Equal(((int)distance).ToString(), Play.Text("Distance"));
	}

	[Fact]
	public void AJumpRisesLandsWithDustAndReplaysACommandGivenInTheAir()
	{
		Session s = Play.Start();
		s.Do("swipe up");
		s.Do("wait 0.3");
		Assert.True(Play.Hero.position.y > 2f);
		// This second swipe comes while the hero is still in the air. The loop below steps until
		// the landing, for at most 100 frames.
		s.Do("swipe up");
		for (int i = 0; i < 100 && RoleControl.m_pIns.m_characterState == CharacterState.Jumping; i++) Host.Step();
		// On the ground the hero's y is -0.1, and a Dust clone is attached at landing.
		Assert.Equal(-0.1f, Play.Hero.position.y, 2);
		Assert.Contains(Play.Hero.Cast<Transform>(), t => t.name == "Dust(Clone)");
		s.Do("wait 0.1");
		// The swipe given in the air is replayed 0.1 s after landing, so the hero is jumping
		// again.
		Assert.Equal(CharacterState.Jumping, RoleControl.m_pIns.m_characterState);
		s.Do("wait 2.5");
		// The landing dust is gone within 2.5 s.
		Assert.Equal(0, Play.Count("Dust(Clone)"));
	}

	[Fact]
	public void ATurnWithinReachTakesTheHeroOntoTheNextRoad()
	{
		Session s = Play.Start(hp: 99);
		GameObject first = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj;
		// A left swipe at z 70 does not turn on this road: the hero is still on the first road at
		// z 90, while a right swipe there does turn.
		s.RunTo(70f);
		s.Do("swipe left");
		s.RunTo(90f);
		Assert.Same(first, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj);
		s.Do("swipe right");
		s.Do("wait 1");
		Assert.NotSame(first, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj);
		// After the turn, both the hero and the death figure face yaw 90, and the hero is within 1
		// of the new road's centre line.
		Assert.Equal(90f, Play.Hero.rotation.yaw, 1);
		Assert.Equal(90f, DeathControl.m_pIns.transform.rotation.yaw, 1);
		Assert.Contains("Turning", Host.Sounds);
		Assert.InRange(Play.OnRoad.x, -1f, 1f);

		// Turn again, whichever way this road goes; the first road and its monsters go.
		RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(SceneBuilder.m_pIns.m_CurrentRoad.m_ID);
		s.RunTo(info.GetTurnPoint().z - 10);
		s.Do(info.m_type == RoadType.ROAD_LEFT ? "swipe left" : "swipe right");
		s.Do("wait 1.5");
		Assert.False(first);
		// Once past the second turn, the first road and its start area are gone and only two Road_
		// objects remain.
		Assert.Equal(2, Host.Objects.Count(g => g.name.StartsWith("Road_")));
		SceneStartObj start = SceneStartObj.m_pIns;
		Assert.False(start.m_StartObj.active || start.m_StartRoad[0].active || start.m_StartFirstObj.renderer.enabled);

		// A new run shows the start area again.
		s.Do("wait 9");
		s.Do("press PlayAgainButton");
		// After the 9 s wait ends the run, PlayAgainButton brings the start area back.
		Assert.True(start.m_StartObj.active && start.m_StartRoad[0].active && start.m_StartFirstObj.renderer.enabled);
	}

	[Fact]
	public void AMissedTurnEndsAtTheWallOrInAFall()
	{
		Session s = Play.Start();
		// At 1 HP with no turn, the hero hits the wall within 9 s. The death is logged as BLOCK,
		// the shadow is hidden, one game is counted and the longest run passes 90.
		s.Do("wait 9");
		Assert.True(RoleControl.m_pIns.m_bDead);
		Assert.Contains("EnterDeath BLOCK", Play.Log.ToString());
		Assert.False(Shadow.m_pIns.renderer.enabled);
		Assert.Contains("panel: DeathPanel", s.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("TOTAL_GAMES"));
		Assert.True(PlayerPrefs.GetInt("SINGLE_LONGEST_RUN") > 90);

		// A right swipe does not turn on a left road; its end is a drop.
		s = Play.Start(RoadID.ROAD_HIGH_LEFT, hp: 99);
		// On a left road a right swipe at z 65 does not turn. The hero runs off the end, the death
		// is logged as BURN and the camera is held fixed.
		s.RunTo(65f);
		s.Do("swipe right");
		s.Do("wait 3");
		Assert.Contains("EnterDeath BURN", Play.Log.ToString());
		Assert.True(CameraFocus.m_pIns.m_bFixed);
	}

	[Fact]
	public void ABlockCostsOneHpOnceAndAJumpClearsIt()
	{
		// The block on this road lies between z 22 and z 32. Running into it costs exactly one HP
		// (3 to 2).
		Session s = Play.Start(RoadID.ROAD_LOW_RIGHT, hp: 3);
		s.RunTo(32f);
		Assert.Equal("2", Play.Text("HP"));

		s = Play.Start(RoadID.ROAD_LOW_RIGHT, hp: 3);
		s.RunTo(22f);
		// Jumping at z 22 clears the block, so HP stays at 3.
		s.Do("swipe up");
		s.RunTo(32f);
		Assert.Equal("3", Play.Text("HP"));
	}

	[Fact]
	public void ShadowSkyLightningAndWaterFollow()
	{
		Session s = Play.Start(hp: 99);
		s.Do("wait 3.1");
		Vector3 hero = Play.Hero.position;
		Vector3 shadow = Shadow.m_pIns.transform.position;
		// The shadow sits 0.1 above the hero, and the sky dome follows the hero's x and z at a
		// fixed y of -2.
		Assert.Equal(new Vector3(hero.x, hero.y + 0.1f, hero.z), shadow);
		Vector3 sky = Host.Objects.First(g => g.name == "SkyDoom").transform.position;
		Assert.Equal(new Vector3(hero.x, -2f, hero.z), sky);
		Assert.Single(Play.Hero.Cast<Transform>(), t => t.name == "Lightning(Clone)");

		float camZ = Camera.main.transform.position.z;
		// The water tiles sit in three distinct z rows. The camera lies between the first and last
		// row, and tile 0's texture is scrolling.
		float[] zs = Host.Objects.Where(g => g.name.StartsWith("WaterTile")).Select(g => g.transform.position.z).Distinct().OrderBy(z => z).ToArray();
		Assert.Equal(3, zs.Length);
		Assert.InRange(camZ, zs[0], zs[2]);
		Assert.NotEqual(0f, Host.Objects.First(g => g.name == "WaterTile0").renderer.materials[0].mainTextureOffset.x);
	}

	[Fact]
	public void TurnRulesWorkInTheRoadsSpace()
	{
		RoadInfo road = RoadInfoManager.GetSingleton().GetRoadInfo(RoadID.ROAD_WALL_LEFT);
		float turn = road.GetTurnPoint().z;
		// The turn point of the left wall road lies at 80 - ROAD_WIDTH in road space.
		Assert.Equal(80f - Common.ROAD_WIDTH, turn);
		// A turn can be commanded from 20 units before the turn point, and not at 1.5 past it.
		Assert.False(road.BCanCommandTurn(new Vector3(0, 0, turn - 20.5f)));
		Assert.True(road.BCanCommandTurn(new Vector3(0, 0, turn - 19.5f)));
		Assert.False(road.BCanCommandTurn(new Vector3(0, 0, turn + 1.5f)));
		// The turn area spans about ±1 around the turn point. BPassTurnArea is true when a step
		// crosses the area and false when both ends are past it.
		Assert.True(road.BInTurnArea(new Vector3(0, 0, turn + 0.9f)));
		Assert.False(road.BInTurnArea(new Vector3(0, 0, turn - 1.1f)));
		Assert.True(road.BPassTurnArea(new Vector3(0, 0, turn - 3), new Vector3(0, 0, turn + 3)));
		Assert.False(road.BPassTurnArea(new Vector3(0, 0, turn + 1.5f), new Vector3(0, 0, turn + 3)));
		// The centre keeps the given y and snaps x to 0 and z to the turn point.
		Assert.Equal(new Vector3(0, 2, turn), road.GetTurnAreaCenter(new Vector3(0.5f, 2, turn + 0.7f)));
		Vector3 past = new Vector3(0, 0, turn + 1.5f);
		// Past the turn area, LargerThanTurnMax returns true and clamps z back to turn + 1 through
		// the ref.
		Assert.True(road.LargerThanTurnMax(ref past));
		Assert.Equal(turn + 1f, past.z);
		// The turn point counts as reached within the 0.3 tolerance: 0.1 past it does and 0.4 past
		// it does not.
		Assert.True(road.BReachTurnPoint(new Vector3(0, 0, turn + 0.1f), 0.3f));
		Assert.False(road.BReachTurnPoint(new Vector3(0, 0, turn + 0.4f), 0.3f));
		// True only for the step that crosses the point 20 before the turn point. A step already
		// past it returns false.
		Assert.True(road.ReachObjectDistanceFromTurnPoint(new Vector3(0, 0, turn - 20.1f), new Vector3(0, 0, turn - 19.9f), 20));
		Assert.False(road.ReachObjectDistanceFromTurnPoint(new Vector3(0, 0, turn - 19.9f), new Vector3(0, 0, turn - 19.7f), 20));
		// The step from 24.9 to 25.1 crosses a point 20 short of a block, while the step from 23
		// to 24 crosses none.
		Assert.True(road.ReachObjectDistanceFromBlocks(new Vector3(0, 0, 24.9f), new Vector3(0, 0, 25.1f), 20));
		Assert.False(road.ReachObjectDistanceFromBlocks(new Vector3(0, 0, 23f), new Vector3(0, 0, 24f), 20));
	}
}
