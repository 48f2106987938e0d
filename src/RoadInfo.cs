using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One road's layout in its own space: it runs along local +z from its origin, its walking surface
/// is at the shape's Y adjust, and its last section holds the turn. Every rule takes local positions.
/// </summary>
public class RoadInfo
{
	public RoadID m_ID;
	public RoadType m_type;
	public RoadShapeType m_shapeType;
	public List<SectionInfo> m_SectionList = new List<SectionInfo>();
	public List<float> m_MonsterPosList = new List<float>();
	public List<RoadBlock> m_BlockList = new List<RoadBlock>();

	public RoadInfo(RoadID id, RoadType type, RoadShapeType shape, int sections, float[] monsters, float[] blocks)
	{
		m_ID = id;
		m_type = type;
		m_shapeType = shape;
		SectionType sectionType = SectionType.SECTION_NORMAL_STRAIGHT_FLAT;
		if (shape == RoadShapeType.ROAD_LOW)
			sectionType = SectionType.SECTION_LOW_STRAIGHT_FLAT;
		else if (shape == RoadShapeType.ROAD_HIGH)
			sectionType = SectionType.SECTION_HIGH_STRAIGHT_FLAT;
		for (int i = 0; i < sections; i++)
			m_SectionList.Add(new SectionInfo(sectionType));

		// The turn point is the middle of the last road width, on the walking surface.
		SectionInfo last = m_SectionList[sections - 1];
		last.m_turnPoint = new Vector3(0, GetYAdjust(), GetLength() - Common.ROAD_WIDTH);
		last.m_turnMin = last.m_turnPoint - new Vector3(0, 0, last.ADJUST_MAX);
		last.m_turnMax = last.m_turnPoint + new Vector3(0, 0, last.ADJUST_MAX);

		m_MonsterPosList.AddRange(monsters);
		foreach (float depth in blocks)
			m_BlockList.Add(new RoadBlock(BlockID.BLOCK_Tree, depth, 0, Common.GetSectionShapeType(sectionType)));
	}

	public float GetLength()
	{
		float length = 0;
		foreach (SectionInfo section in m_SectionList)
			length += section.m_length;
		return length;
	}

	public float GetYAdjust()
	{
		if (m_shapeType == RoadShapeType.ROAD_LOW) return Common.Enemy_Low_Road_Y_Adjust;
		if (m_shapeType == RoadShapeType.ROAD_HIGH) return Common.Enemy_High_Road_Y_Adjust;
		return Common.Enemy_Normal_Road_Y_Adjust;
	}

	SectionInfo TurnSection() { return m_SectionList[m_SectionList.Count - 1]; }

	public Vector3 GetTurnPoint() { return TurnSection().m_turnPoint; }

	// A turn may be commanded from TURN_COMMAND_DISTANCE before the turn point to the end of the turn area.
	public bool BCanCommandTurn(Vector3 pos)
	{
		return pos.z >= GetTurnPoint().z - Common.TURN_COMMAND_DISTANCE && pos.z <= TurnSection().m_turnMax.z;
	}

	public bool BInTurnArea(Vector3 pos)
	{
		return pos.z >= TurnSection().m_turnMin.z && pos.z <= TurnSection().m_turnMax.z;
	}

	// The step from lastPos to pos reached or crossed the turn area.
	public bool BPassTurnArea(Vector3 lastPos, Vector3 pos)
	{
		return lastPos.z <= TurnSection().m_turnMax.z && pos.z >= TurnSection().m_turnMin.z;
	}

	public Vector3 GetTurnAreaCenter(Vector3 pos)
	{
		return new Vector3(GetTurnPoint().x, pos.y, GetTurnPoint().z);
	}

	// Pulls a position past the turn area back to its end.
	public bool LargerThanTurnMax(ref Vector3 pos)
	{
		if (pos.z <= TurnSection().m_turnMax.z) return false;
		pos.z = TurnSection().m_turnMax.z;
		return true;
	}

	// The turn point lies within one step ahead of pos.
	public bool BReachTurnPoint(Vector3 pos, float step)
	{
		return pos.z >= GetTurnPoint().z && pos.z < GetTurnPoint().z + step;
	}

	// The step from lastPos to pos crossed the mark distance before the turn point.
	public bool ReachObjectDistanceFromTurnPoint(Vector3 lastPos, Vector3 pos, float distance)
	{
		float mark = GetTurnPoint().z - distance;
		return lastPos.z < mark && pos.z >= mark;
	}

	public bool ReachObjectDistanceFromBlocks(Vector3 lastPos, Vector3 pos, float distance)
	{
		foreach (RoadBlock block in m_BlockList)
		{
			float mark = block.m_Depth - distance;
			if (lastPos.z < mark && pos.z >= mark) return true;
		}
		return false;
	}
}
