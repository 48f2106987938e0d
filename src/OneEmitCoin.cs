/*
 * Holds one spawned coin object and the time it was created.
 */
using UnityEngine;

public class OneEmitCoin
{

    public GameObject	m_Obj;
    public float		m_CreateTime;

}
