/*
 * Checks platform-dependent controls. On Android, taps attack, swipes turn and accelerometer tilt
 * steers the hero across the road. In the editor, A and D nudge the hero, and a click at a screen
 * point starts the dash with debug mode on.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DeviceTests
{
	[Fact]
	public void OnAPhoneTouchesAttackAndTurnAndTiltSteers()
	{
		Session s = Play.Start(hp: 99, platform: "Android");
		s.Do("tap");
		Assert.True(((Animation)RoleControl.m_pIns.GetComponentInChildren(typeof(Animation))).IsPlaying("attack1"));
		s.Do("tilt -0.2");
		s.Do("wait 0.1");
		Assert.Equal(-0.5f, Play.OnRoad.x, 2);
		s.Do("wait 1");
		Assert.Equal(-0.6f, Play.OnRoad.x, 2);
		s.Do("tilt -0.23");
		s.Do("wait 0.5");
		Assert.Equal(-0.6f, Play.OnRoad.x, 2);
		s.Do("tilt 0.5");
		s.Do("wait 1");
		Assert.Equal(1f, Play.OnRoad.x, 2);
		s.RunTo(85f);
		s.Do("swipe left");
		s.Do("wait 1");
		Assert.Equal(-90f, Play.Hero.rotation.yaw, 1);
	}

	[Fact]
	public void InTheEditorKeysNudgeAndTheDashButtonDashes()
	{
		Session s = Play.Start(RoadID.ROAD_WALL_RIGHT, hp: 99, platform: "WindowsEditor");
		s.Do("key A 0.2");
		Assert.Equal(-0.5f, Play.OnRoad.x, 3);
		s.Do("key D 0.4");
		Assert.Equal(0.5f, Play.OnRoad.x, 3);
		s.Do("click 200 50");
		Assert.True(RoleControl.m_pIns.m_bDash);
		Assert.True(Common.Debug);
		Assert.All(Host.Objects.Where(g => g.name.StartsWith("Block_")), b => Assert.False(b.collider.enabled));
		s.RunTo(30f);
		Assert.Equal("99", Play.Text("HP"));
		// Common.Debug is static and the click turned it on, so it is reset here to keep it from
		// reaching later tests.
		Common.Debug = false;
	}
}
