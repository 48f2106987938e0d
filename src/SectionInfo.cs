/*
 * Holds one section's type, length, rotation, scale and turn points as public fields; the
 * constructor sets only type and length.
 */
using UnityEngine;

public class SectionInfo {
	public SectionType m_type;
	public float m_length;
	public float m_rotateY;
	/// <summary>
	/// Scale starts at one rather than zero, so an unchanged section keeps its size.
	/// </summary>
	public Vector3 m_localScale = Vector3.one;
	public Vector3 m_leftTurnPos = Vector3.zero;
	public Vector3 m_rightTurnPos = Vector3.zero;
	public Vector3 m_turnPoint = Vector3.zero;
	public float ADJUST_MAX = 1f;
	public Vector3 m_turnMin = Vector3.zero;
	public Vector3 m_turnMax = Vector3.zero;
	public SectionInfo(SectionType type) {
		m_type = type;
		m_length = SectionFactory.NORMAL_SECTION_LENGTH;
	}
	
	
}
