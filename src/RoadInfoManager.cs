/*
 * Builds one fixed table of road definitions keyed by RoadID, filled by the private constructor
 * the first time GetSingleton is called and shared by every caller after that. Callers look a
 * definition up by id and get null for an id that is not in the table.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The road definitions, made once: type, shape, sections, monsters' and blocks' local z.
/// </summary>
public class RoadInfoManager
{
	private static RoadInfoManager m_pInstance = null;
	private Dictionary<RoadID, RoadInfo> m_RoadMap = new Dictionary<RoadID, RoadInfo>();

	private RoadInfoManager()
	{
		Add(new RoadInfo(RoadID.ROAD_START, RoadType.ROAD_BOTH_TURN, RoadShapeType.ROAD_WALL, 5, new float[] { }, new float[] { }));
		Add(new RoadInfo(RoadID.ROAD_WALL_LEFT, RoadType.ROAD_LEFT, RoadShapeType.ROAD_WALL, 4, new float[] { 30, 60 }, new float[] { 45 }));
		Add(new RoadInfo(RoadID.ROAD_WALL_RIGHT, RoadType.ROAD_RIGHT, RoadShapeType.ROAD_WALL, 4, new float[] { 35 }, new float[] { 25, 55 }));
		Add(new RoadInfo(RoadID.ROAD_WALL_BOTH, RoadType.ROAD_BOTH_TURN, RoadShapeType.ROAD_WALL, 5, new float[] { 30, 70 }, new float[] { 50 }));
		Add(new RoadInfo(RoadID.ROAD_LOW_RIGHT, RoadType.ROAD_RIGHT, RoadShapeType.ROAD_LOW, 4, new float[] { 45 }, new float[] { 30 }));
		Add(new RoadInfo(RoadID.ROAD_HIGH_LEFT, RoadType.ROAD_LEFT, RoadShapeType.ROAD_HIGH, 4, new float[] { 30, 55 }, new float[] { }));
	}

	private void Add(RoadInfo info)
	{
		// Assigning through the indexer means a second definition with the same id replaces the
		// first, where Dictionary.Add would throw.
		m_RoadMap[info.m_ID] = info;
	}

	public static RoadInfoManager GetSingleton()
	{
		if (m_pInstance == null)
		{
			// The table is built only on this first call, and the same instance is returned from
			// then on.
			m_pInstance = new RoadInfoManager();
		}
		return m_pInstance;
	}

	public RoadInfo GetRoadInfo(RoadID id)
	{
		RoadInfo info = null;
		// TryGetValue leaves info null when the id is missing, so an unknown id returns null
		// rather than throwing KeyNotFoundException.
		m_RoadMap.TryGetValue(id, out info);
		return info;
	}
}
