/*
 * Keeps a running count of roads, starting at zero; AddRoadNum raises it by one and GetRoadNum
 * reads it back.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SceneRoadQueue  
{
	public SceneRoadQueue ()
	{
	}
	int m_RoadNum = 0;
	int m_ShapeNum = 0;
	public void AddRoadNum() { m_RoadNum++; }
	public int GetRoadNum() { return m_RoadNum; }
	Queue<RoadShapeType> m_QueueShape = new Queue<RoadShapeType>();
	RoadHardLevel m_HardLevel = RoadHardLevel.ROAD_SIMPLE;
}
