using UnityEngine;

/// <summary>
/// Tutorial tips; m_Enable is taken from SETTING_TUTORIAL at each run start.
/// </summary>
public class TutorialManager : MonoBehaviour
{
	public static TutorialManager m_pIns = null;
	public bool m_Enable = false;
	public GameObject m_TipLeft;
	public GameObject m_TipRight;
	public GameObject m_TipUp;
	public float m_TipTime = 2f;

	void Awake()
	{
		m_pIns = this;
	}

	// Shows the one tip the message asks for, for m_TipTime seconds.
	public void ProcessMessage(TUTORIAL_MESSAGE msg)
	{
		m_TipLeft.active = (msg == TUTORIAL_MESSAGE.SHOW_TIP_LEFT);
		m_TipRight.active = (msg == TUTORIAL_MESSAGE.SHOW_TIP_RIGHT);
		m_TipUp.active = (msg == TUTORIAL_MESSAGE.SHOW_TIP_UP);
		CancelInvoke("HideTips");
		Invoke("HideTips", m_TipTime);
	}

	void HideTips()
	{
		m_TipLeft.active = false;
		m_TipRight.active = false;
		m_TipUp.active = false;
	}
}
