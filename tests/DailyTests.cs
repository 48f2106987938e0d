/*
 * Exercises the daily login reward end to end against a local TimeServer. The WWW stub reads
 * http_proxy on each request, and each test points that variable at the server, so the stub's
 * requests reach it. Each test also boots with its own temporary prefs file. Tests either boot
 * fresh or use ClaimedDaysAgo, which claims once and then moves LastLoginDateTime back before the
 * next boot. They then check the panel shown, saved prefs, money and which reward pictures are
 * active.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class DailyTests : IDisposable
{
	/// <summary>
	/// Static, so one server serves every test in the class; the bound port is read back from its
	/// LocalEndpoint rather than fixed.
	/// </summary>
	static readonly int s_Port = ((IPEndPoint)TimeServer.Start(0).LocalEndpoint).Port;
	/// <summary>
	/// xUnit builds a new instance per test, so each test gets its own empty prefs file, deleted
	/// again in Dispose.
	/// </summary>
	readonly string m_Prefs = Path.GetTempFileName();

	public DailyTests()
	{
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + s_Port);
	}

	public void Dispose()
	{
		// Environment variables are process-wide, so the proxy is cleared before the next test
		// sets its own.
		Environment.SetEnvironmentVariable("http_proxy", null);
		File.Delete(m_Prefs);
	}

	Session Boot()
	{
		Session s = Play.Boot(prefs: m_Prefs);
		s.Do("wait 2.1");
		return s;
	}

	static string[] Shown(int day)
	{
		// Day is a zero-based index, so Shown(0) is the first day of the streak; only pictures
		// whose objects are active are returned.
		return DailyLoginPlugin.m_pIns.m_dailyExchangePicMap[day].Where(p => p.Value.active).Select(p => p.Key).ToArray();
	}

	// A first start whose reward was claimed, then the saved login date moved back.
	Session ClaimedDaysAgo(int days)
	{
		Session s = Boot();
		s.Do("press ClaimButton");
		// Written with the invariant culture, so the saved date is month-first whatever the test's
		// culture; days 0 keeps today's date.
		PlayerPrefs.SetString("LastLoginDateTime", DateTime.Today.AddDays(-days).ToString(CultureInfo.InvariantCulture));
		return s;
	}

	[Fact]
	public void TheFirstStartOffersFiveDaysAndClaimsToday()
	{
		Session s = Boot();
		Assert.Contains("panel: DailyLoginPluginPanel", s.Screen());
		Assert.Contains("ShowDailyReward", Host.Sounds);
		Assert.All(Enumerable.Range(1, 5), d => Assert.NotEqual("0", PlayerPrefs.GetString("DailyItem" + d)));
		Assert.Equal(new[] { "Pic_Gold_01Exchange" }, Shown(0));
		Assert.Empty(Shown(4));
		Assert.False(DailyLoginPlugin.m_pIns.m_DailyLocks[0].active);
		Assert.True(DailyLoginPlugin.m_pIns.m_DailyLocks[1].active);

		s.Do("press ClaimButton");
		Assert.Equal(300, GameUIController.m_pIns.TotalMoney);
		Assert.Contains("Money: 300", s.Screen());
		Assert.Contains("300(Clone): x300", s.Screen());
		Assert.True(DailyLoginPlugin.m_pIns.itemBackgroundMakeSure[0].active);
		Assert.False(DailyLoginPlugin.m_pIns.itemBackgroundMakeSure[1].active);
		// A second press must change nothing: money stays 300, and the log notes that the button
		// is no longer on screen.
		s.Do("press ClaimButton");
		Assert.Equal(300, GameUIController.m_pIns.TotalMoney);
		Assert.Contains("ClaimButton is not on screen", Play.Log.ToString());
		s.Do("press SureButton");
		s.Do("wait 0.2");
		Assert.Contains("panel: InitPanel", s.Screen());
		Assert.DoesNotContain("x300", s.Screen());
	}

	[Fact]
	public void ARestartOnTheSameDayShowsNoPanel()
	{
		ClaimedDaysAgo(0);
		Session s = Boot();
		s.Do("wait 2");
		Assert.Contains("panel: InitPanel", s.Screen());
		s.Do("press ClaimButton");
		Assert.Equal(300, GameUIController.m_pIns.TotalMoney);
	}

	[Fact]
	public void TheNextDayContinuesTheStreakWithTheSavedItems()
	{
		ClaimedDaysAgo(1);
		// A streak of 2 saved before a one-day gap must read 3 after boot, with DailyItem3
		// unchanged and two pictures for day three (index 2).
		PlayerPrefs.SetInt("ContinueLoginNumber", 2);
		string third = PlayerPrefs.GetString("DailyItem3");
		Session s = Boot();
		Assert.Contains("panel: DailyLoginPluginPanel", s.Screen());
		Assert.Equal(3, PlayerPrefs.GetInt("ContinueLoginNumber"));
		Assert.Equal(third, PlayerPrefs.GetString("DailyItem3"));
		Assert.Equal(2, Shown(2).Length);

		// Day three: 300 coins and one power-up into its stock.
		s.Do("press ClaimButton");
		Assert.Equal(600, GameUIController.m_pIns.TotalMoney);
		Assert.Equal(1, new[] { "ITEM_USE_DOUBLE_COINS", "ITEM_USE_DOUBLE_SOUL", "ITEM_USE_BOOST_AHEAD" }.Sum(k => PlayerPrefs.GetInt(k)));
		Assert.Contains("x1", s.Screen());
	}

	[Fact]
	public void AGapStartsTheStreakAgain()
	{
		ClaimedDaysAgo(3);
		PlayerPrefs.SetInt("ContinueLoginNumber", 4);
		Session s = Boot();
		Assert.Contains("panel: DailyLoginPluginPanel", s.Screen());
		Assert.Equal(1, PlayerPrefs.GetInt("ContinueLoginNumber"));
		Assert.Equal(new[] { "Pic_Gold_01Exchange" }, Shown(0));
	}

	[Fact]
	public void ADayFirstLocaleReadsTheServerDateAndTheSavedLoginAsMonthFirst()
	{
		CultureInfo before = CultureInfo.CurrentCulture;
		// The setter changes only the current thread's culture, and the finally block restores it.
		// The second same-day Boot must end on InitPanel, which requires the saved login to be
		// read back as today.
		CultureInfo.CurrentCulture = new CultureInfo("en-GB");
		try
		{
			Session s = Boot();
			Assert.Equal(DateTime.Today, DailyTime.m_pIns.m_currentDateTime);
			s.Do("press ClaimButton");
			s = Boot();
			s.Do("wait 2");
			Assert.Contains("panel: InitPanel", s.Screen());
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
		}
	}

	[Fact]
	public void ADayWithNoSavedItemsClaimsNothingAndCloses()
	{
		ClaimedDaysAgo(1);
		PlayerPrefs.SetString("DailyItem2", "0");
		Session s = Boot();
		Assert.Empty(Shown(1));
		s.Do("press ClaimButton");
		s.Do("press SureButton");
		s.Do("wait 0.2");
		Assert.Contains("panel: InitPanel", s.Screen());
		Assert.Equal(300, GameUIController.m_pIns.TotalMoney);
	}

	[Fact]
	public void WithoutTheTimeServerNoPanelShows()
	{
		// Port 1 on localhost is expected to have no listener, so the time request fails and
		// m_getInternetTimeResult reads -1.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:1");
		Session s = Boot();
		s.Do("wait 2");
		Assert.Equal(-1, DailyTime.m_pIns.m_getInternetTimeResult);
		Assert.Contains("panel: InitPanel", s.Screen());
	}

	[Fact]
	public void RewardIdsParseOneCharacterOrOneNegativePairEach()
	{
		Session s = Boot();
		GameObject ui = GameObject.Find("UIController");
		// The four characters of "1157" give four pictures in the assertion below, and the
		// repeated 1 adds a distinct picture rather than a duplicate.
		ui.SendMessage("Invoke_GetItemPic", "1157");
		Assert.Equal(new[] { "Pic_Gold_01Exchange", "Pic_Gold_02Exchange", "Pic_Item_01_DoubleCoinsExchange", "Pic_Item_03_DashExchange" },
			DailyLoginPlugin.m_pIns.m_dailyExchangePicMap[1].Keys.OrderBy(k => k));

		DailyLoginPlugin.m_pIns.m_dailyItem[0] = "0-147";
		ui.SendMessage("Invoke_DailyExchange");
		Assert.Equal(1000, GameUIController.m_pIns.TotalMoney);
		Assert.Equal(1, PlayerPrefs.GetInt("ITEM_USE_BOOST_AHEAD"));

		foreach (var count in new[] { Tuple.Create("Pic_Gold_03Exchange", 800), Tuple.Create("Pic_Gold_04Exchange", 1000), Tuple.Create("Pic_Item_03_DashExchange", 1) })
		{
			ui.SendMessage("GetExchangeItemNumber", count.Item1);
			Assert.Equal(count.Item2, DailyLoginPlugin.m_pIns.m_exchangedItemNumber);
		}
	}
}
