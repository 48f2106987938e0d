/*
 * Fetches today's date once from a web time service at startup and keeps it in m_currentDateTime
 * for DailyLoginPlugin to read through the static m_pIns. m_getInternetTimeResult is 0 while
 * pending, 1 on success and -1 on failure or after 30 s without an answer. m_getInternetOver turns
 * true once either outcome is known. In debug mode the device clock replaces the fetched value,
 * and it also turns a failed request into success.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Globalization;


public class DailyTime : MonoBehaviour
{
    public static DailyTime m_pIns;
    private float m_CurrentTimeOut;
    public DateTime m_currentDateTime;

    public WWW www;

    public int m_getInternetTimeResult;
    public bool m_getInternetOver;
    public bool m_bDebug;

    void Awake()
    {
        m_pIns = this;
        // The object survives scene loads, so the fetched date stays available.
        DontDestroyOnLoad(this);

        m_getInternetTimeResult = 0;//网络时间获取状态
        m_getInternetOver = false;
    }

    IEnumerator Start()
    {
        www = new WWW("http://time.example/server/time.php");
        while (!www.isDone)
            yield return www;

        // This branch still runs if the response arrives after the timeout in Update, and it
        // replaces the -1 result.
        if (www.error == null)
        {
            m_currentDateTime = GetCurrentDateTime(www);
            if (m_bDebug)
            {
                // ToShortDateString drops the time of day, so the debug date is midnight, like a
                // date parsed from the server.
                m_currentDateTime = DateTime.Parse(DateTime.Now.ToShortDateString());
            }
            m_getInternetTimeResult = 1;
            m_getInternetOver = true;
        }
        else
        {
            Debug.Log("Read time error");
            if (m_bDebug)
            {
                // Unlike the success path, this keeps the current time of day.
                m_currentDateTime = DateTime.Now;
                m_getInternetTimeResult = 1;
            }
            else
            {
                m_getInternetTimeResult = -1;
            }
            m_getInternetOver = true;
        }
    }

    void Update()
    {
        if (!m_getInternetOver)
        {
            m_CurrentTimeOut += Time.deltaTime;
            if (m_CurrentTimeOut >= 30.0f)
            {
                m_CurrentTimeOut = 0;
                Debug.Log("DailyTime request TimeOut");
                m_getInternetTimeResult = -1;
                m_getInternetOver = true;
            }
        }
    }

    public DateTime GetCurrentDateTime(WWW www)
    {
        string currentDT = GetCurrentDateTimeString(www);

        return StringToDateTime(currentDT);
    }

    /// <summary>
    /// Scans every element of the JSON list for Year, Month and Day fields, strips their quotes and
    /// joins them as month/day/year. Later elements overwrite earlier values. An empty list returns
    /// an empty string.
    /// </summary>
    public string GetCurrentDateTimeString(WWW www)
    {
        JSONObject json = new JSONObject(www.text);
        string year = string.Empty;
        string month = string.Empty;
        string day = string.Empty;
        string currentDT = string.Empty;
        for (int i = 0; i < json.list.Count; i++)
        {
            JSONObject obj = (JSONObject)json.list[i];
            if (obj.HasField("Year"))
            {
                year = obj.GetField("Year").ToString();
                year = year.Replace("\"", string.Empty);

            }
            if (obj.HasField("Month"))
            {
                month = obj.GetField("Month").ToString();
                month = month.Replace("\"", string.Empty);

            }
            if (obj.HasField("Day"))
            {
                day = obj.GetField("Day").ToString();
                day = day.Replace("\"", string.Empty);
            }

            currentDT = month + "/" + day + "/" + year;
        }

        return currentDT;
    }

    public DateTime StringToDateTime(string dateTimeString)
    {
        // Read as month/day/year whatever the device locale.
        DateTime dt = Convert.ToDateTime(dateTimeString, CultureInfo.InvariantCulture);
        // Convert.ToDateTime throws FormatException for text it cannot parse, such as the empty
        // string from an empty JSON list.
        return dt;
    }
}
