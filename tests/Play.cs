using System;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>Drives the example's session as a player would and reads back what the game holds.</summary>
public static class Play
{
	/// <summary>What the game logged since the last Boot.</summary>
	public static StringWriter Log = new StringWriter();

	public static Session Boot(string platform = "WindowsPlayer", string prefs = null)
	{
		Log = new StringWriter();
		Console.SetOut(Log);
		Common.Debug = false;
		return new Session(platform, prefs);
	}

	/// <summary>A booted game with a run started on the given first road, with the tutorial off unless asked.</summary>
	public static Session Start(RoadID first = RoadID.ROAD_START, int hp = 1, bool tutorial = false, string platform = "WindowsPlayer")
	{
		Session s = Boot(platform);
		PlayerPrefs.SetInt("SETTING_TUTORIAL", tutorial ? 1 : 0);
		PlayerPrefs.SetInt("ROLE1_HP", hp);
		SceneBuilder.m_pIns.m_FirstRoad = first;
		s.Do("press PlayButton");
		return s;
	}

	public static Transform Hero { get { return RoleControl.m_pIns.transform; } }

	/// <summary>The hero's position in the current road's space.</summary>
	public static Vector3 OnRoad { get { return SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.transform.InverseTransformPoint(Hero.position); } }

	/// <summary>Runs frame by frame until the hero is z along the current road (or 20 s pass).</summary>
	public static void RunTo(this Session s, float z)
	{
		for (int i = 0; i < 1000 && OnRoad.z < z && !RoleControl.m_pIns.m_bDead; i++) Host.Step();
	}

	public static string Text(string name)
	{
		return Host.Objects.First(g => g.name == name).GetComponent<TextMesh>().text;
	}

	public static int Count(string name)
	{
		return Host.Objects.Count(g => g.name == name);
	}
}
