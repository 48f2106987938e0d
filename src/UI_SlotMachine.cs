using UnityEngine;

/// <summary>
/// The slot machine's spins, shown on its text.
/// </summary>
public class UI_SlotMachine : MonoBehaviour
{
	public static UI_SlotMachine m_pIns = null;
	public int m_SpinNum = 0;
	public TextMesh m_SpinText;

	void Awake()
	{
		m_pIns = this;
	}

	public void AddSpinNum(int num)
	{
		m_SpinNum += num;
		m_SpinText.text = m_SpinNum.ToString();
	}
}
