/*
 * Runs the once-a-day login reward: it compares the current date held by DailyTime with the last
 * login date saved in PlayerPrefs, and advances, keeps or resets a count of consecutive login
 * days. InitInUIController loads the saved state and calls ExchangeLogic, which picks a branch,
 * asks the controller object in m_delegate (through SendMessage) to supply or reroll the day's
 * items, then calls UpdateDisplay to show the reward panel. Invoke_DailyExchange saves the claim,
 * swaps to a confirmation panel and fills it through OpenCheckPanelLogic.
 * Invoke_DailyExchangeMakeSureBtn then returns to the init panel. The object set up last becomes
 * the static m_pIns.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Globalization;

public class DailyLoginPlugin : MonoBehaviour
{
    public GameObject m_delegate;
    public static DailyLoginPlugin m_pIns;
    public GameObject m_dailyLoginPanelObj;
    public GameObject dailyLoginMakeSurePanelObj;
    public GameObject[] currentDayBackground;
    public GameObject[] itemBackgroundMakeSure;
    public GameObject[] guangQuanMakeSure;
    public GameObject[] flowerNormalMakeSure;
    public GameObject[] flowerGrayMakeSure;
    public GameObject[] m_allPicObj;
    public GameObject[] m_DailyLocks;

    /// <summary>
    /// Not filled or read by any method here.
    /// </summary>
    public Dictionary<int, Dictionary<string, GameObject>> m_dailyPicMap;
    /// <summary>
    /// Zero-based day index to the pictures placed for that day; the inner key is the picture name
    /// plus "Exchange", or plus "ExchangeSame" for a second copy on the same day.
    /// </summary>
    public Dictionary<int, Dictionary<string, GameObject>> m_dailyExchangePicMap;

    public GameObject[] m_exchangedNumberPicObj;
    public Dictionary<string, GameObject> m_exchangedItemPicMap;
    public Dictionary<string, GameObject> m_exchangedItemNumberPicMap;
    /// <summary>
    /// Per-item count shown on the confirmation panel, keyed like the inner keys of
    /// m_dailyExchangePicMap.
    /// </summary>
    public Dictionary<string, int> m_exchangedItemNumberMap;
    /// <summary>
    /// Read right after SendMessage("GetExchangeItemNumber"). SendMessage calls receivers
    /// synchronously, so any value a receiver stores here is in place for that read.
    /// </summary>
    public int m_exchangedItemNumber;

    /// <summary>
    /// Day index from the most recent GetDailyItemPic call.
    /// </summary>
    public int m_tempDay;

    //当前时间
    public DateTime m_currentDateTime;
    //上次登录时间
    public string m_lastLoginDateTimeKey;
    //今日兑换情况
    public string m_bExchangeKey;
    //连续登陆天数
    public string m_continueLoginNumberKey;
    //每日物品
    public string[] m_dailyItemKey;


    public DateTime m_lastLoginDateTime;
    //今日兑换情况
    public bool m_bExchange;
    //连续登陆天数
    public int m_continueLoginNumber;
    //是否是每日登录
    public bool isDailyLogin;
    /// <summary>
    /// Set once the reward is claimed; it stops the current-day blink in Update.
    /// </summary>
    bool isFinishDailyLoginExchange = false;

    public bool m_bNeedRandomItem;
    //每日物品
    public string[] m_dailyItem;
    //最后一日是否随机物品
    public bool m_bLastDateRandom;

    /// <summary>
    /// Next spawn point for each day's pictures; GetDailyItemPic moves an entry right after each
    /// placement.
    /// </summary>
    public Vector3[] m_dailyPicPosition;
    public float m_dailyItemOffset;
    private bool m_bRandomItem;


    /// <summary>
    /// Time reference for the blink in Update. UpdateDisplay resets it, so the first toggle comes
    /// about 0.3 s after the panel opens.
    /// </summary>
    private float timeInit;

    private Vector3 m_checkItemNumberPosition;
    private Vector3 m_checkItemPosition;
    /// <summary>
    /// Vertical step used by both the item column and the number column of the confirmation panel.
    /// </summary>
    private float m_checkItemOffsetY;

    public UIPanelManager m_pPanelUIManager;
    public GameObject[] m_dayDarkObjArray;
    public GameObject[] m_dayLightObjArray;

    private float timeRate = 0.3f;


    void Awake()
    {
        m_pIns = this;
        m_dailyExchangePicMap = new Dictionary<int, Dictionary<string, GameObject>>();
        m_dailyPicMap = new Dictionary<int, Dictionary<string, GameObject>>();

        m_dailyLoginPanelObj.SetActiveRecursively(false);
        dailyLoginMakeSurePanelObj.SetActiveRecursively(false);
    }

    /// <summary>
    /// Loads the saved login state, falling back to "01/01/0001" for the last login, 1 for the day
    /// count and "0" for each item, then runs ExchangeLogic right away. The current date comes from
    /// whatever DailyTime holds at the moment of the call.
    /// </summary>
    public void InitInUIController(GameObject thisUIController,
                                    string lastLoginDateTimeKey,
                                    string bExchangeKey,
                                    string continueLoginNumberKey,
                                    bool bRandomItem,
                                    string[] dailyItemKey,
                                    Vector3[] dailyItemPosition,
                                    bool bLastDateRandom,
                                    float dailyItemOffset, Vector3 checkItemPosition, float checkItemPositionY, Vector3 checkItemNumberPosition)
    {
        m_delegate = thisUIController;
        m_lastLoginDateTimeKey = lastLoginDateTimeKey;
        m_bExchangeKey = bExchangeKey;
        m_continueLoginNumberKey = continueLoginNumberKey;
        m_bRandomItem = bRandomItem;
        m_dailyItemKey = dailyItemKey;
        m_bLastDateRandom = bLastDateRandom;

        string lastLogin = PlayerPrefs.GetString(lastLoginDateTimeKey, "01/01/0001");
        if (lastLogin != string.Empty)
        {
            m_lastLoginDateTime = DailyTime.m_pIns.StringToDateTime(lastLogin);
        }

        // Any nonzero stored value means today's reward has already been claimed.
        int savedExchange = PlayerPrefs.GetInt(bExchangeKey, 0);
        if (savedExchange == 0)
        {
            m_bExchange = false;
        }
        else
        {
            m_bExchange = true;
        }

        // One-based day count; later code uses it as count minus one to index per-day arrays.
        m_continueLoginNumber = PlayerPrefs.GetInt(continueLoginNumberKey, 1);

        m_dailyItem = new string[m_dailyItemKey.Length];

        for (int i = 0; i < m_dailyItemKey.Length; i++)
        {
            m_dailyItem[i] = PlayerPrefs.GetString(m_dailyItemKey[i], "0");
        }

        m_dailyPicPosition = dailyItemPosition;

        this.m_dailyItemOffset = dailyItemOffset;
        this.m_checkItemPosition = checkItemPosition;
        this.m_checkItemOffsetY = checkItemPositionY;
        this.m_checkItemNumberPosition = checkItemNumberPosition;



        ExchangeLogic();
    }

    public bool IsRandomItem()
    {
        return m_bRandomItem;
    }

    public void DisplayCurrentDayBackground()
    {
        for (int i = 0; i < currentDayBackground.Length; i++)
        {
            currentDayBackground[i].SetActiveRecursively(false);
        }

        for (int i = 0; i < flowerNormalMakeSure.Length; i++)
        {
            flowerNormalMakeSure[i].SetActiveRecursively(false);
            // Only the flower for the current day is shown in colour. With a count of 3, normal
            // flower 2 is on and every gray flower except 2 is on.
            if (DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1 == i)
            {
                flowerNormalMakeSure[i].SetActiveRecursively(true);
            }
        }

        for (int i = 0; i < flowerGrayMakeSure.Length; i++)
        {
            flowerGrayMakeSure[i].SetActiveRecursively(true);
            if (DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1 == i)
            {
                flowerGrayMakeSure[i].SetActiveRecursively(false);
            }
        }
    }

    void Update()
    {
        // The background for the current day blinks until the reward is claimed. timeInit is moved
        // 0.3 s ahead and the test adds another 0.3 s, so each toggle lands about 0.6 s after the
        // one before.
        if (!isFinishDailyLoginExchange && Time.time > timeInit + timeRate&& m_dailyLoginPanelObj.active)
        {
            timeInit = Time.time + timeRate;

            if (currentDayBackground[DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1].active)
            {
                currentDayBackground[DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1].active = false;
            }
            else
            {
                currentDayBackground[DailyLoginPlugin.m_pIns.m_continueLoginNumber - 1].active = true;
            }
        }

        if (guangQuanMakeSure[0].active)
        {
            // The angle comes straight from Time.time, about 30 degrees more each second in the
            // negative direction around the z axis, so all three rings keep the same angle.
            guangQuanMakeSure[0].transform.rotation = Quaternion.AngleAxis(-30f * Time.time, Vector3.forward);
        }
        if (guangQuanMakeSure[1].active)
        {
            guangQuanMakeSure[1].transform.rotation = Quaternion.AngleAxis(-30f * Time.time, Vector3.forward);
        }
        if (guangQuanMakeSure[2].active)
        {
            guangQuanMakeSure[2].transform.rotation = Quaternion.AngleAxis(-30f * Time.time, Vector3.forward);
        }
    }

    /// <summary>
    /// Walks the keys 0 through Count-1 and hides every picture placed for those days.
    /// </summary>
    private void CloseItemPicDisplay()
    {
        for (int i = 0; i < m_dailyExchangePicMap.Count; i++)
        {
            foreach (KeyValuePair<string, GameObject> item in m_dailyExchangePicMap[i])
            {
                item.Value.SetActiveRecursively(false);
            }
        }
    }

    private void UpdateDisplay()
    {
        // A result of -1 means the time request failed or timed out; the item pictures are hidden
        // and the panel is not opened.
        if (DailyTime.m_pIns.m_getInternetTimeResult == -1)
        {
            Debug.LogWarning("Get Internet Result Faild");
            CloseItemPicDisplay();
            return;
        }
        m_dailyLoginPanelObj.SetActiveRecursively(true);

        isDailyLogin = true;

        timeInit = Time.time;

        if (m_dailyExchangePicMap == null)
        {
            Debug.Log("Pic is null");
            return;
        }

        DisplayCurrentDayBackground();

        for (int i = 0; i < m_dailyExchangePicMap.Count; i++)
        {
            if (!m_dailyExchangePicMap.ContainsKey(i))
            {
                Dictionary<string, GameObject> pic = new Dictionary<string, GameObject>();
                m_dailyExchangePicMap.Add(i, pic);
            }

            // Pictures for days already reached (index below the count) are shown and the rest are
            // hidden. With a count of 2, days 0 and 1 are visible.
            if (i < m_continueLoginNumber)
            {
                foreach (KeyValuePair<string, GameObject> item in m_dailyExchangePicMap[i])
                {
                    item.Value.SetActiveRecursively(true);
                }
            }

            if (i >= m_continueLoginNumber)
            {
                foreach (KeyValuePair<string, GameObject> item in m_dailyExchangePicMap[i])
                {
                    item.Value.SetActiveRecursively(false);
                }
            }
            UpdateDayLightDisplay();
        }

        // The number of locks cleared grows with the count: 1, 2, 4, 6 and 9 for counts 1 to 5.
        // Other counts leave the locks as they are.
        switch (m_continueLoginNumber)
        {
            case 1:
                m_DailyLocks[0].active = false;
                break;
            case 2:
                m_DailyLocks[0].active = false;
                m_DailyLocks[1].active = false;
                break;
            case 3:
                m_DailyLocks[0].active = false;
                m_DailyLocks[1].active = false;
                m_DailyLocks[2].active = false;
                m_DailyLocks[3].active = false;
                break;
            case 4:
                m_DailyLocks[0].active = false;
                m_DailyLocks[1].active = false;
                m_DailyLocks[2].active = false;
                m_DailyLocks[3].active = false;
                m_DailyLocks[4].active = false;
                m_DailyLocks[5].active = false;
                break;
            case 5:
                m_DailyLocks[0].active = false;
                m_DailyLocks[1].active = false;
                m_DailyLocks[2].active = false;
                m_DailyLocks[3].active = false;
                m_DailyLocks[4].active = false;
                m_DailyLocks[5].active = false;
                m_DailyLocks[6].active = false;
                m_DailyLocks[7].active = false;
                m_DailyLocks[8].active = false;
                break;
        }
        OpenPanel("DailyLoginPluginPanel");
        SoundController.m_pIns.PlaySoundByName("ShowDailyReward");
    }

    private void OpenPanel(string strPanelName)
    {
        m_pPanelUIManager.BringIn(strPanelName);
    }

    /// <summary>
    /// Decides today's case from the whole-day gap between the current and last login dates, then
    /// saves the count, the new last login date and the item list. The last login is set to the
    /// current date in every branch, including the case where today's reward was already claimed.
    /// </summary>
    private void ExchangeLogic()
    {
        m_currentDateTime = DailyTime.m_pIns.m_currentDateTime;
        // TimeSpan.Days drops the partial day, so a gap of 1 day 23 hours counts as 1.
        TimeSpan calculateTime = m_currentDateTime - m_lastLoginDateTime;
        // The default "01/01/0001" marks that no login has ever been saved; that case is the
        // first-run branch below.
        if (m_lastLoginDateTime != DateTime.Parse("01/01/0001", CultureInfo.InvariantCulture))
        {
            if (calculateTime.Days == 1)
            {
                Debug.Log("今天首次登录 可以兑换");
                PlayerPrefs.SetInt(m_bExchangeKey, 0);

                // The items are rerolled only when the last day is set to be random, random mode
                // is on and the count has already reached the number of item slots. Otherwise the
                // saved items are sent back to the controller.
                if (m_bLastDateRandom && m_bRandomItem
                    && m_continueLoginNumber == m_dailyItemKey.Length)
                {
                    if (m_bRandomItem)
                    {
                        m_bNeedRandomItem = true;
                        ClearDailyItemProfile();
                        m_delegate.SendMessage("Invoke_RandomDailyItem");
                    }
                }
                else
                {
                    GetItemFromProfile();
                }
                PlayerPrefs.SetInt(m_bExchangeKey, 0);

                // The count stops at the number of item slots. With 7 keys, a count of 6 becomes
                // 7, and a count of 7 stays 7.
                if (m_continueLoginNumber < m_dailyItemKey.Length)
                {
                    m_continueLoginNumber++;
                }

                UpdateDisplay();
            }
            else if (calculateTime.Days == 0)
            {
                // A second launch on the same day shows the panel again only while the reward has
                // not been claimed.
                if (m_bExchange)
                {
                    Debug.Log("今天已经兑换过了 不能兑换");
                }
                else
                {
                    GetItemFromProfile();

                    PlayerPrefs.SetInt(m_bExchangeKey, 0);
                    Debug.Log("今天登录过，但还没有兑换过  可以兑换");
                    UpdateDisplay();
                }

            }
            else if (calculateTime.Days > 1)
            {
                Debug.Log("隔天登录 可以兑换  兑换天数一天");
                // A gap of two or more days restarts the streak at day 1.
                m_continueLoginNumber = 1;
                PlayerPrefs.SetInt(m_bExchangeKey, 0);

                if (m_bRandomItem)
                {
                    m_bNeedRandomItem = true;
                    ClearDailyItemProfile();
                    m_delegate.SendMessage("Invoke_RandomDailyItem");
                }
                else
                {
                    GetItemFromProfile();
                }
                UpdateDisplay();
            }
        }
        else
        {
            PlayerPrefs.SetInt(m_bExchangeKey, 0);
            Debug.Log("第一次打开游戏 可以兑换");
            if (m_bRandomItem)
            {
                m_bNeedRandomItem = true;
                ClearDailyItemProfile();
                m_delegate.SendMessage("Invoke_RandomDailyItem");
            }
            UpdateDisplay();
        }

        PlayerPrefs.SetInt(m_continueLoginNumberKey, m_continueLoginNumber);
        m_lastLoginDateTime = m_currentDateTime;
        PlayerPrefs.SetString(m_lastLoginDateTimeKey, m_lastLoginDateTime.ToString(CultureInfo.InvariantCulture));
        for (int i = 0; i < m_dailyItem.Length; i++)
        {
            PlayerPrefs.SetString(m_dailyItemKey[i], m_dailyItem[i]);
        }
    }

    /// <summary>
    /// The switch to InitPanel and the clearing of isDailyLogin run 0.1 s later through Invoke. The
    /// confirmation pictures are hidden at once.
    /// </summary>
    public void Invoke_DailyExchangeMakeSureBtn()
    {
        dailyLoginMakeSurePanelObj.SetActiveRecursively(false);
        Invoke("IsDailyLoginChange", 0.1f);
        CloseCheckPanelLogic();
        SoundController.m_pIns.PlaySoundByName("YX002");
    }

    private void IsDailyLoginChange()
    {
        OpenPanel("InitPanel");
        isDailyLogin = false;
    }

    /// <summary>
    /// Saves the claim (the exchange flag set to 1, plus the count and last login) so that
    /// ExchangeLogic, on a later launch the same day, finds m_bExchange true and shows nothing. It
    /// then destroys the template pictures in m_allPicObj and builds the confirmation panel from
    /// the pictures placed for the current day.
    /// </summary>
    public void Invoke_DailyExchange()
    {
        SoundController.m_pIns.PlaySoundByName("btn_click");
        m_delegate.SendMessage("Invoke_DailyExchange");
        PlayerPrefs.SetString(m_lastLoginDateTimeKey, m_lastLoginDateTime.ToString(CultureInfo.InvariantCulture));
        PlayerPrefs.SetInt(m_bExchangeKey, 1);
        PlayerPrefs.SetInt(m_continueLoginNumberKey, m_continueLoginNumber);

        m_dailyLoginPanelObj.SetActiveRecursively(false);
        dailyLoginMakeSurePanelObj.SetActiveRecursively(true);

        this.isFinishDailyLoginExchange = true;

        for (int i = 0; i < m_allPicObj.Length; i++)
        {
            Destroy(m_allPicObj[i].gameObject);
        }

        CloseItemPicDisplay();

        OpenCheckPanelLogic();
    }

    void CloseCheckPanelLogic()
    {
        foreach (KeyValuePair<string, GameObject> item in m_exchangedItemPicMap)
        {
            item.Value.SetActiveRecursively(false);
        }

        foreach (KeyValuePair<string, GameObject> item in m_exchangedItemNumberPicMap)
        {
            item.Value.SetActiveRecursively(false);
        }

    }

    /// <summary>
    /// Builds the confirmation list for the current day. Each distinct item picture is cloned at
    /// scale 0.67 down a column. An "...ExchangeSame" entry adds one to the count under its key
    /// with "Same" removed. Then a number picture whose name matches each count is cloned beside
    /// it, and one background is shown per distinct item.
    /// </summary>
    public void OpenCheckPanelLogic()
    {
        m_exchangedItemPicMap = new Dictionary<string, GameObject>();
        m_exchangedItemNumberMap = new Dictionary<string, int>();
        m_exchangedItemNumberPicMap = new Dictionary<string, GameObject>();

        foreach (KeyValuePair<string, GameObject> item in m_dailyExchangePicMap[m_continueLoginNumber - 1])
        {
            // For example, "XExchangeSame" raises the count stored under "XExchange".
            if (item.Key.Substring(item.Key.Length - 4, 4) == "Same")
            {
                string baseKey = item.Key.Substring(0, item.Key.Length - 4);
                int number = m_exchangedItemNumberMap[baseKey];
                number++;
                m_exchangedItemNumberMap.Remove(baseKey);
                m_exchangedItemNumberMap.Add(baseKey, number);
            }
            else
            {
                GameObject obj = (GameObject)Instantiate(item.Value, m_checkItemPosition, transform.rotation);
                obj.transform.localScale = new Vector3(0.67f, 0.67f, 0.67f);
                // Each new item moves down by m_checkItemOffsetY. The position is not reset, so a
                // second call continues below the first.
                m_checkItemPosition = new Vector3(m_checkItemPosition.x, m_checkItemPosition.y - m_checkItemOffsetY, m_checkItemPosition.z);
                m_exchangedItemPicMap.Add(item.Key, obj);

                m_delegate.SendMessage("GetExchangeItemNumber", item.Key);
                m_exchangedItemNumberMap.Add(item.Key, m_exchangedItemNumber);

                obj.SetActiveRecursively(false);
                obj.active = true;
            }

        }

        foreach (KeyValuePair<string, int> item in m_exchangedItemNumberMap)
        {
            for (int i = 0; i < m_exchangedNumberPicObj.Length; i++)
            {
                // Number pictures are matched by object name. A count of 2 clones the template
                // named "2". The break takes only the first match.
                if (item.Value.ToString() == m_exchangedNumberPicObj[i].name)
                {
                    GameObject obj = (GameObject)Instantiate(m_exchangedNumberPicObj[i], m_checkItemNumberPosition, transform.rotation);
                    m_checkItemNumberPosition = new Vector3(m_checkItemNumberPosition.x, m_checkItemNumberPosition.y - m_checkItemOffsetY, m_checkItemNumberPosition.z);
                    if (!m_exchangedItemNumberPicMap.ContainsKey(item.Key))
                    {
                        m_exchangedItemNumberPicMap.Add(item.Key, obj);
                    }
                    break;
                }
            }
        }

        for (int i = 0; i < itemBackgroundMakeSure.Length; i++)
        {
            itemBackgroundMakeSure[i].SetActiveRecursively(false);

            // Only the first N backgrounds stay on, where N is the number of distinct items.
            if (i < m_exchangedItemNumberMap.Count)
            {
                itemBackgroundMakeSure[i].SetActiveRecursively(true);
            }
        }

    }

    /// <summary>
    /// Clones every template named picName plus "Exchange" into the day's slot at scale 0.45 and
    /// shifts that day's spawn point right by m_dailyItemOffset. With an offset of 1.5 and x at 0,
    /// the next picture lands at x 1.5. A second copy of the same name on the same day is stored
    /// under the "ExchangeSame" key, which OpenCheckPanelLogic turns into a count.
    /// </summary>
    public void GetDailyItemPic(int days, string picName)
    {
        m_tempDay = days;
        for (int j = 0; j < m_allPicObj.Length; j++)
        {
            if (m_allPicObj[j].name == (picName + "Exchange"))
            {
                GameObject dailyPic = (GameObject)Instantiate(m_allPicObj[j], m_dailyPicPosition[days], transform.rotation);
                dailyPic.transform.localScale = new Vector3(0.45f, 0.45f, 0.45f);
                Debug.Log("picName::" + picName);

                if (!m_dailyExchangePicMap.ContainsKey(days))
                {
                    Dictionary<string, GameObject> pic = new Dictionary<string, GameObject>();
                    m_dailyExchangePicMap.Add(days, pic);
                }

                if (m_dailyExchangePicMap[days].ContainsKey(picName + "Exchange"))
                {
                    m_dailyExchangePicMap[days].Add(picName + "ExchangeSame", dailyPic);
                }
                else if (!m_dailyExchangePicMap[days].ContainsKey(picName + "Exchange"))
                {
                    m_dailyExchangePicMap[days].Add(picName + "Exchange", dailyPic);
                }

                m_dailyPicPosition[days] = new Vector3(m_dailyPicPosition[days].x + m_dailyItemOffset, m_dailyPicPosition[days].y, m_dailyPicPosition[days].z);
            }
        }

        // During a reroll, the name is passed back to the controller through
        // Invoke_DailyItemStringToInt.
        if (m_bNeedRandomItem)
        {
            m_delegate.SendMessage("Invoke_DailyItemStringToInt", picName);
        }
    }

    /// <summary>
    /// Resets every item slot to "0" both in memory and in PlayerPrefs before a reroll.
    /// </summary>
    private void ClearDailyItemProfile()
    {
        for (int i = 0; i < m_dailyItem.Length; i++)
        {
            PlayerPrefs.SetString(m_dailyItemKey[i], "0");
            m_dailyItem[i] = "0";
        }
    }

    /// <summary>
    /// Sends each slot's index joined to its saved item string. Index 2 with item "5" sends "25".
    /// </summary>
    private void GetItemFromProfile()
    {
        for (int i = 0; i < m_dailyItem.Length; i++)
        {
            m_delegate.SendMessage("Invoke_GetItemPic", i.ToString() + m_dailyItem[i].ToString());
        }
    }

    /// <summary>
    /// Days below the count are lit and the rest are dark. With a count of 3, light objects 0 to 2
    /// and dark objects 3 onward are on.
    /// </summary>
    private void UpdateDayLightDisplay()
    {

        for (int i = 0; i < m_dayLightObjArray.Length; i++)
        {
            if (this.m_continueLoginNumber - 1 >= i)
            {
                m_dayLightObjArray[i].SetActiveRecursively(true);
                m_dayDarkObjArray[i].SetActiveRecursively(false);
            }
            else
            {
                m_dayLightObjArray[i].SetActiveRecursively(false);
                m_dayDarkObjArray[i].SetActiveRecursively(true);
            }
        }
    }
}
