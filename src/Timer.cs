/*
 * Counts elapsed time only when its owner calls TimerUpdate each frame while running; TimerOn and
 * TimerPause start or stop counting and keep the total, TimerReset zeroes and stops, and
 * TimerRestart zeroes and starts.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

    private bool m_Enable = false;
    private float m_CurrentTime = 0;
	
    public void TimerUpdate()
    {
        if (m_Enable)
        {
            m_CurrentTime += Time.deltaTime;
        }
    }
    public void TimerOn()
    {
        m_Enable = true;
    }
    public void TimerPause()
    {
        m_Enable = false;
    }

    public float GetTime()
    {
        return m_CurrentTime;
    }
    public void TimerReset()
    {
        m_CurrentTime = 0;
        m_Enable = false;
    }
    public void TimerRestart()
    {
        m_CurrentTime = 0;
        m_Enable = true;
    }
    
}
