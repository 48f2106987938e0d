using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A road built in the scene: its root object and its definition.
/// </summary>
public class CreateRoadInfo
{
	public GameObject m_Obj;
	public RoadID m_ID;
}

/// <summary>
/// Builds the roads: the first under the hero's start, each next one at the turn point when the hero
/// turns; keeps the current road and the one before it.
/// </summary>
public class SceneBuilder : MonoBehaviour
{
	public static SceneBuilder m_pIns = null;

	public RoadID m_FirstRoad = RoadID.ROAD_START;
	public CreateRoadInfo m_CurrentRoad;
	public float m_ItemDepth = 15f;

	private List<CreateRoadInfo> m_RoadList = new List<CreateRoadInfo>();
	private SceneRoadQueue m_RoadQueue = new SceneRoadQueue();
	// Never reset, so every road gets its own name.
	private int m_BuiltNum = 0;

	void Awake()
	{
		m_pIns = this;
		Common.Shuffle_INT.CreateShuffleBag("Random_Road", new int[] { (int)RoadID.ROAD_WALL_LEFT, (int)RoadID.ROAD_WALL_RIGHT,
			(int)RoadID.ROAD_WALL_BOTH, (int)RoadID.ROAD_LOW_RIGHT, (int)RoadID.ROAD_HIGH_LEFT });
	}

	void Start()
	{
		ResetRoad();
	}

	public CreateRoadInfo GetCurrentRoad()
	{
		return m_CurrentRoad;
	}

	// Removes every road and builds the first one, with the hero's start on it.
	public void ResetRoad()
	{
		foreach (CreateRoadInfo road in m_RoadList)
		{
			RemoveRoad(road);
		}
		m_RoadList.Clear();
		m_RoadQueue = new SceneRoadQueue();
		BuildRoad(m_FirstRoad, Common.START_POS - new Vector3(0, 0, 4f), Quaternion.identity);
	}

	public void MoveToDirection(ROLE_ACTION turn)
	{
		RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(m_CurrentRoad.m_ID);
		Transform current = m_CurrentRoad.m_Obj.transform;
		float angle = (turn == ROLE_ACTION.ACTION_TURN_LEFT) ? -90f : 90f;
		RoadID id = (RoadID)Common.Shuffle_INT.GetShuffle("Random_Road");
		BuildRoad(id, current.TransformPoint(info.GetTurnPoint()), current.rotation * Quaternion.AngleAxis(angle, Vector3.up));

		if (RoleLogic.m_pIns.BeCanCreateItem(m_RoadQueue.GetRoadNum()))
		{
			CreateItem(m_CurrentRoad.m_Obj, RoadInfoManager.GetSingleton().GetRoadInfo(id));
		}

		// The road two turns behind goes.
		if (m_RoadList.Count > 2)
		{
			RemoveRoad(m_RoadList[0]);
			m_RoadList.RemoveAt(0);
			// The start area stands by the run's first road and goes with it.
			SceneStartObj.m_pIns.SetActive(false);
			SceneStartObj.m_pIns.SetFirstRoadActive(false);
		}
	}

	public void EnableHelpCollider(bool able)
	{
		foreach (CreateRoadInfo road in m_RoadList)
		{
			foreach (Transform child in road.m_Obj.transform)
			{
				RoadHelpCollider help = (RoadHelpCollider)child.GetComponent(typeof(RoadHelpCollider));
				if (help)
				{
					help.SetHelpColliderEnable(able);
				}
			}
		}
	}

	// surface is the world point where the road's walking surface starts.
	void BuildRoad(RoadID id, Vector3 surface, Quaternion rotation)
	{
		RoadInfo info = RoadInfoManager.GetSingleton().GetRoadInfo(id);
		m_RoadQueue.AddRoadNum();
		m_BuiltNum++;
		float y = info.GetYAdjust();
		float length = info.GetLength();
		float width = Common.ROAD_WIDTH * 2;

		GameObject road = new GameObject("Road_" + m_BuiltNum + "_" + id);
		road.transform.position = surface - new Vector3(0, y, 0);
		road.transform.rotation = rotation;

		AddBox(road, "Ground", new Vector3(0, y - 0.5f, length / 2), new Vector3(width, 1, length)).tag = "Road";
		// LOW and HIGH roads end in a drop.
		if (info.m_shapeType == RoadShapeType.ROAD_WALL)
		{
			AddBox(road, "Wall", new Vector3(0, y + 3, length + 0.5f), new Vector3(width, 6, 1)).layer = Common.OFF_ROAD_BUILDING_COLLIDER;
		}
		foreach (RoadBlock block in info.m_BlockList)
		{
			GameObject obj = AddBox(road, "Block_" + block.GetBlockID(), new Vector3(0, y + 0.5f, block.m_Depth), new Vector3(width, 1, 0.5f));
			obj.layer = Common.ROAD_BLOCK_COLLIDER;
			RoadHelpCollider help = obj.AddComponent<RoadHelpCollider>();
			help.m_Type = RoadHelpCollider.ColliderType.TYPE_BLOCK;
			help.SetHelpColliderEnable(RoleControl.m_pIns.m_bDash);
		}

		MonsterManager.m_pIns.CreateRoadMonster(road, info);

		CreateRoadInfo created = new CreateRoadInfo();
		created.m_Obj = road;
		created.m_ID = id;
		m_RoadList.Add(created);
		m_CurrentRoad = created;
	}

	void CreateItem(GameObject road, RoadInfo info)
	{
		GameObject item = AddBox(road, "Item", new Vector3(0, info.GetYAdjust() + 1, m_ItemDepth), Vector3.one);
		item.collider.isTrigger = true;
		Item_Trigger trigger = item.AddComponent<Item_Trigger>();
		trigger.m_Type = (Item_Type)Random.Range(Common.ITEM_START, Common.ITEM_END);
	}

	GameObject AddBox(GameObject road, string name, Vector3 localPos, Vector3 size)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = road.transform;
		obj.transform.localPosition = localPos;
		obj.transform.localRotation = Quaternion.identity;
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.size = size;
		return obj;
	}

	void RemoveRoad(CreateRoadInfo road)
	{
		MonsterManager.m_pIns.RemoveMonster(road.m_Obj.name);
		Destroy(road.m_Obj);
	}
}
