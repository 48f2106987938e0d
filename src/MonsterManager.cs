/*
 * Spawns, tracks and destroys enemies for each road, and picks the nearest attackable enemy for
 * player attacks. Spawned enemies go into a map keyed by road name, so roads that share a name
 * share one list. Both spawn methods place one enemy per entry in the road's position list and
 * choose a prefab by distance travelled; RespawnRoadMonster first clears that road's entries.
 * AttackMonster relies on getNextMonster, which scans only the current road's list. Awake must run
 * before any other call, because it sets the static instance and creates the map.
 */
using UnityEngine;
using System.Collections.Generic;

public class MonsterManager : MonoBehaviour {
	
	public static MonsterManager m_pIns = null;
	
	public Dictionary<string,List<GameObject>> m_MonsterMap;  //路线-怪物 键值对
	
	void Awake()
	{
		m_pIns = this;
		m_MonsterMap = new Dictionary<string, List<GameObject>> ();
	}
	
	public void Clear()
	{
		m_MonsterMap.Clear ();
	}
	
	private void addMonster(string key , GameObject obj)
	{
		// Appends to an existing list, so spawning twice under one road name without removal keeps
		// both sets.
		if (m_MonsterMap.ContainsKey(key))
		{
			m_MonsterMap[key].Add(obj);
		}
		else
		{
			List<GameObject> array = new List<GameObject>();
			array.Add(obj);
			m_MonsterMap.Add(key,array);		
		}
	}
	
	public void RemoveMonster(string key)
	{
		
		// An unknown key is a no-op.
		if (!m_MonsterMap.ContainsKey (key)) 
		{

			return;
		}

		for (int i=0; i<m_MonsterMap[key].Count; i++) 
		{
			Destroy(m_MonsterMap[key][i]);
			m_MonsterMap[key][i] = null;
		}
		
		// Dropping the key after destroying the enemies lets a later spawn start a fresh list.
		m_MonsterMap.Remove (key);
	}
	
	//******************************************************
	
	public void CreateRoadMonster ( GameObject road ,    RoadInfo info)
	{
		for(int i=0;i<info.m_MonsterPosList.Count;i++)
		{
			Vector3 pos = Vector3.zero;
			// Any other shape type leaves pos at zero, which places the enemy at the road's
			// origin.
			switch(info.m_shapeType)
			{
			case RoadShapeType.ROAD_LOW:  //突起
				pos =new Vector3(0,Common.Enemy_Low_Road_Y_Adjust,info.m_MonsterPosList[i]);
				
				break;
			case RoadShapeType.ROAD_WALL:  //正常路
				pos = new Vector3(0,Common.Enemy_Normal_Road_Y_Adjust,info.m_MonsterPosList[i]);
				
				break;
			case RoadShapeType.ROAD_HIGH: //顶峰
				pos = new Vector3(0,Common.Enemy_High_Road_Y_Adjust,info.m_MonsterPosList[i]);
				
				break;
			}
			
			// TransformDirection applies only the road's rotation, not its scale. For example, a
			// road turned 90° about Y turns local z 5 into world x 5, and the road position is
			// then added.
			pos = road.transform.TransformDirection(pos);//方向矢量  从轴空间转换为世界空间
			pos +=road.transform.position;
			
			Quaternion rotation = road.transform.localRotation;
			
			GameObject monster = null;
			
			// The prefab depends on distance: below 1000 it is the first one, from 1000 up to 3000
			// either one with equal chance, and from 3000 on the second. At 2500, integer
			// Random.Range(0,2) returns 0 or 1 as the index.
			if (GameUIController.m_pIns.m_Distance < 1000f) {
				monster = (GameObject)Instantiate (PrefabInterface.m_pIns.m_MonsterArray [0], pos, rotation);
			} else if (GameUIController.m_pIns.m_Distance >= 1000f && GameUIController.m_pIns.m_Distance < 3000f) {
				int randomMonsters = Random.Range (0, 2);
				int index = 0;
				if (randomMonsters == 0) {
					index = 0;
				} else {
					index = 1;
				}

				monster = (GameObject)Instantiate (PrefabInterface.m_pIns.m_MonsterArray [index], pos, rotation);
			} else {
				monster = (GameObject)Instantiate (PrefabInterface.m_pIns.m_MonsterArray [1], pos, rotation);
			}
			
			MonsterControl mc = (MonsterControl)monster.GetComponentInChildren( typeof(MonsterControl) );
			if( null != mc  )
			{
				// Enemies without a MonsterControl in their hierarchy are still tracked, just not
				// linked to the road.
				mc.SetRoadObject(road);
			}
			
			// The name includes the list index, so the third entry of road R3 becomes "Mons_R3 _
			// 2".
			monster.name = "Mons_" + road.name+" _ "+ i;
			addMonster(road.name,monster);
			
		}
		
	}
	
	
	public void RespawnRoadMonster(GameObject road , RoadInfo info)
	{
		// Clears this road's old enemies first, so the list holds only the new set.
		RemoveMonster (road.name);
		
		for(int i=0;i<info.m_MonsterPosList.Count;i++)
		{
			Vector3 pos = Vector3.zero;
			switch(info.m_shapeType)
			{
			case RoadShapeType.ROAD_LOW:  //突起
				pos =new Vector3(0,Common.Enemy_Low_Road_Y_Adjust,info.m_MonsterPosList[i]);
				
				break;
			case RoadShapeType.ROAD_WALL:  //正常路
				pos = new Vector3(0,Common.Enemy_Normal_Road_Y_Adjust,info.m_MonsterPosList[i]);
				
				break;
			case RoadShapeType.ROAD_HIGH: //顶峰
				pos = new Vector3(0,Common.Enemy_High_Road_Y_Adjust,info.m_MonsterPosList[i]);
				
				break;
			}
			
			pos = road.transform.TransformDirection(pos);
			pos +=road.transform.position;
			
			Quaternion rotation = road.transform.localRotation;

			GameObject monster = null;

			if (GameUIController.m_pIns.m_Distance < 1000f) {

				monster = (GameObject)Instantiate (PrefabInterface.m_pIns.m_MonsterArray [0], pos, rotation);

			} else if (GameUIController.m_pIns.m_Distance >= 1000f && GameUIController.m_pIns.m_Distance < 3000f) {

				int randomMonsters = Random.Range (0, 2);
				int index = 0;

				if (randomMonsters == 0) {

					index = 0;	
				} else {
					index = 1;	
				}

				monster = (GameObject)Instantiate (PrefabInterface.m_pIns.m_MonsterArray [index], pos, rotation);

			} else {

				monster = (GameObject)Instantiate (PrefabInterface.m_pIns.m_MonsterArray [1], pos, rotation);

			}

			MonsterControl mc = (MonsterControl)monster.GetComponentInChildren( typeof(MonsterControl) );
			if( null != mc  )
			{
				mc.SetRoadObject(road);
			}

			monster.name = "Mons_" + road.name+" _ "+ i;
			addMonster(road.name,monster);
		}
		
	}
	
	/// <summary>
	/// Only live enemies on the current road are considered; a negative distance is skipped, and
	/// null is returned when none qualify.
	/// </summary>
	public GameObject getNextMonster()
	{
		// Starting at infinity lets any qualifying distance win; the strict < keeps the first of
		// equal distances.
		float minDistance = float.PositiveInfinity;
		
		GameObject nearestMonster = null;
		
		
		foreach(KeyValuePair<string ,List<GameObject>> monsters in m_MonsterMap)
		{
			if (monsters.Key != SceneBuilder.m_pIns.m_CurrentRoad.m_Obj.name) {
		
				continue;
			}
		
			for(int i=0 ;i<monsters.Value.Count;i++)
			{
				MonsterControl mc = (MonsterControl)monsters.Value[i].GetComponentInChildren(typeof(MonsterControl));
				if( null == mc )
				{
					continue;
				}
				float dis = mc.RoleDistance();
				if(dis <0 || !mc.CanbeAttack())
				{
					continue;
				}
				if(dis<minDistance)
				{
					minDistance = dis;
					nearestMonster = monsters.Value[i];
				}
				
			}
		}
		
		return nearestMonster;
	}
	
	public void AttackMonster()
	{ 
		//统计点击次数
		TouchScreenInput.attNum ++;
		
		// The click is counted above even when no attack follows.
		GameObject monster = getNextMonster();
		if(null == monster)
			return;
		
		MonsterControl mc = (MonsterControl)monster.GetComponentInChildren(typeof(MonsterControl));
		if( null == mc )
		{
			return;
		}
		if(!mc.CanbeAttack())
			return;
		
		// The range test uses DebugRoleDistance, not the RoleDistance used when picking, so a
		// picked enemy 13 or more away is left untouched.
		if( mc.DebugRoleDistance() < 13f) {
			
			mc.BeAttack();
				
		}
	}
	
}
