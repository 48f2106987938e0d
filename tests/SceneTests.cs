/*
 * Checks scene helpers outside the run logic: the free-flying test camera, the UI camera's aspect
 * and fog, the start door's break and reset, the pulsing Play button, and the Timer and Testmove
 * components. FogProbe is added to cameras to record the fog setting at the moment each one
 * renders. The frame length is fixed, so ten steps add 0.2 s to the timer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests
{
	[Fact]
	public void TheTestCameraFliesTurnsAtTurnPointsAndItsStartButtonGoesBack()
	{
		Session s = Play.Boot();
		GameObject cam = Host.Objects.First(g => g.name == "TestCamera");
		s.Do("wait 1");
		// After boot the test camera waits at z -10.
		Assert.Equal(-10f, cam.transform.position.z);
		GameObject first = SceneBuilder.m_pIns.m_CurrentRoad.m_Obj;
		s.Do("show TestCamera");
		// Once shown, the test camera flies onto the next road within 3 s and turns to yaw 90 at
		// its turn point.
		s.Do("wait 3");
		Assert.NotSame(first, SceneBuilder.m_pIns.m_CurrentRoad.m_Obj);
		Assert.Equal(90f, cam.transform.rotation.yaw, 1);
		Assert.True(cam.transform.position.x > 5f);
		// A click at screen point (150, 150) hits its start button and sends it back to z -10.
		s.Do("click 150 150");
		Assert.Equal(-10f, cam.transform.position.z, 1);
	}

	/// <summary>
	/// Records RenderSettings.fog each time the camera it is attached to is about to render.
	/// </summary>
	class FogProbe : MonoBehaviour
	{
		public List<bool> m_Seen = new List<bool>();
		void OnPreRender() { m_Seen.Add(RenderSettings.fog); }
	}

	[Fact]
	public void TheUiCameraIsTwoByThreeAndRendersWithoutFog()
	{
		Session s = Play.Boot();
		GameObject ui = Host.Objects.First(g => g.name == "UICamera");
		Assert.Equal(2f / 3f, ui.camera.aspect);
		FogProbe inUi = ui.AddComponent<FogProbe>();
		FogProbe inMain = Camera.main.gameObject.AddComponent<FogProbe>();
		s.Do("wait 0.04");
		// Two frames pass in 0.04 s. The UI camera renders with fog off and the main camera with
		// fog on, and fog is on again afterwards.
		Assert.Equal(new[] { false, false }, inUi.m_Seen);
		Assert.Equal(new[] { true, true }, inMain.m_Seen);
		Assert.True(RenderSettings.fog);
	}

	[Fact]
	public void ARunBreaksTheStartDoorAndTheNextRunPutsItBack()
	{
		Session s = Play.Start();
		Assert.True(SceneStartObj.m_pIns.m_StartObj.active);
		Assert.True(SceneStartObj.m_pIns.m_StartRoad.All(r => r.active));
		Assert.True(SceneStartObj.m_pIns.m_DoorAnim.IsPlaying("DoorBreak"));
		Transform door = SceneStartObj.m_pIns.m_DoorArray[1].transform;
		// The door piece is moved on purpose, so that the reset on the next run can be checked.
		door.localPosition = new Vector3(5, 5, 5);
		s.Do("wait 1.1");
		// The break animation has finished by 1.1 s.
		Assert.False(SceneStartObj.m_pIns.m_DoorAnim.IsPlaying("DoorBreak"));
		s.Do("wait 8");
		s.Do("press PlayAgainButton");
		// PlayAgainButton puts the door piece back at local (1.5, 0, 0) with its up along -z, and
		// the break plays again.
		Assert.Equal(new Vector3(1.5f, 0, 0), door.localPosition);
		Assert.Equal(new Vector3(0, 0, -1), door.up);
		Assert.True(SceneStartObj.m_pIns.m_DoorAnim.IsPlaying("DoorBreak"));
	}

	[Fact]
	public void ThePlayButtonPulsesGreen()
	{
		Session s = Play.Boot();
		PlayBackAnimController pulse = Host.Objects.First(g => g.name == "PlayButton").GetComponent<PlayBackAnimController>();
		// The pulse animation runs at the speed set in m_PlaySpeed.
		Assert.Equal(pulse.m_PlaySpeed, pulse.animation["PlayBackAnim"].speed);
		s.Do("wait 0.5");
		// Green reads 0.5 at both 0.5 s and 1.5 s. At 1.5 s it is on the falling half, while red
		// stays at 1.
		Assert.Equal(0.5f, pulse.m_Color.Color.g, 1);
		s.Do("wait 1");
		Assert.Equal(0.5f, pulse.m_Color.Color.g, 1);
		Assert.False(pulse.m_bGoUp);
		Assert.Equal(1f, pulse.m_Color.Color.r);
	}

	[Fact]
	public void TimerCountsOnlyWhileOnAndTestmoveMovesAlongItsDirection()
	{
		Session s = Play.Boot();
		GameObject obj = new GameObject("Helper");
		Timer timer = obj.AddComponent<Timer>();
		Testmove move = obj.AddComponent<Testmove>();
		move.dir = new Vector3(0, 0, 0.5f);
		for (int i = 0; i < 10; i++) { Host.Step(); timer.TimerUpdate(); }
		// A timer that was never turned on stays at 0 through updates. Testmove has carried the
		// object to z 2 over the same ten frames.
		Assert.Equal(0f, timer.GetTime());
		Assert.Equal(new Vector3(0, 0, 2f), obj.transform.position);
		timer.TimerOn();
		for (int i = 0; i < 10; i++) { Host.Step(); timer.TimerUpdate(); }
		timer.TimerPause();
		Host.Step(); timer.TimerUpdate();
		// Ten frames while on add 0.2 s. The frame after the pause adds nothing.
		Assert.Equal(0.2f, timer.GetTime(), 4);
		timer.TimerRestart();
		Host.Step(); timer.TimerUpdate();
		// TimerRestart starts the count again from 0 and keeps it running, so one frame gives
		// 0.02.
		Assert.Equal(0.02f, timer.GetTime(), 4);
		timer.TimerReset();
		Host.Step(); timer.TimerUpdate();
		// TimerReset sets the timer to 0 and leaves it stopped, so the next frame adds nothing.
		Assert.Equal(0f, timer.GetTime());
	}
}
