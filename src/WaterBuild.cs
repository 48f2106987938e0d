/*
 * Keeps a three-by-three set of water tiles centred on the main camera and scrolls the water
 * texture. Each frame Update turns the camera position into a grid cell. When the cell changes,
 * the row or column farthest behind jumps three cells ahead, and the array slots are rotated so
 * the layout stays the same. m_x and m_z hold the current centre cell and start at zero, so the
 * tiles must be placed around cell (0,0) at load.
 */
using UnityEngine;

public class WaterBuild : MonoBehaviour {

    public GameObject[] m_GridObjSerilizationArray;
    /// <summary>
    /// The slot index is row * 3 + column, where row 0 holds the largest z and column 2 the largest
    /// x; the move methods depend on this layout.
    /// </summary>
    GameObject[] m_GridArray;
    public Material m_WaterMat;
    int m_x;
    int m_z;
    int GRID_SIZE = 120;

	// Use this for initialization
	void Start () {
        // Expects the inspector array to hold nine tiles in the layout above.
        m_GridArray = new GameObject[9];
        for (int i = 0; i < m_GridObjSerilizationArray.Length; ++i)
        {
            m_GridArray[i] = m_GridObjSerilizationArray[i];
        }
	}
    void ProcessWaterMove()
    {
        float scrollSpeed = 0.5f;
        // The offset grows by 0.5 per second of game time, and since the material is shared, every
        // renderer using it scrolls.
        float offset = Time.time * scrollSpeed;
        m_WaterMat.mainTextureOffset = new Vector2(offset, 0);
    }
	
	// Update is called once per frame
	void Update () {
        ProcessWaterMove();
        Vector3 pos = Camera.main.transform.position;

        // Truncate, add half a cell away from zero, then divide with truncation, which rounds to
        // the nearest cell. With a size of 120: x = 59 gives 119 / 120 = 0, x = 60 gives 180 / 120
        // = 1, and x = -61 gives -121 / 120 = -1.
        int x = (int)pos.x;
        if (x >= 0)
        {
            x += GRID_SIZE / 2;
        }
        else
        {
            x -= GRID_SIZE / 2;
        }

        int z = (int)pos.z;
        if (z >= 0)
        {
            z += GRID_SIZE/2;
        }
        else
        {
            z -= GRID_SIZE/2;
        }
        x /= GRID_SIZE;
        z /= GRID_SIZE;

        // The loops handle a jump of several cells in one frame by recycling one row or column per
        // step, with z handled before x.
        if (z > m_z)
        {
            for (int i = 0; i < (z - m_z); ++i)
                Z_Move_Add_One();
        }
        else if (z < m_z)
        {
            for (int i = 0; i < (m_z - z); ++i)
                Z_Move_Sub_One();
        }
        if (x > m_x)
        {
            for (int i = 0; i < (x - m_x); ++i)
                X_Move_Add_One();
        }
        else if (x < m_x)
        {
            for (int i = 0; i < (m_x - x); ++i)
                X_Move_Sub_One();
        }

        m_x = x;
        m_z = z;

	}

    /// <summary>
    /// Swaps only the array slots; the tiles' positions are left unchanged.
    /// </summary>
    void SwapGameObject(ref GameObject objA, ref GameObject objB)
    {
        GameObject objC = objA;
        objA = objB;
        objB = objC;
    }

    void Z_Move_Add_One()
    {
        // The back row (slots 6 to 8) jumps 360 units forward. The swaps then make old row 2 the
        // new row 0, old row 0 the new row 1, and old row 1 the new row 2.
        m_GridArray[6].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[7].transform.position += new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[8].transform.position += new Vector3(0, 0, GRID_SIZE * 3);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[6]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[7]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[8]);

        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }
    void Z_Move_Sub_One()
    {
        // The front row jumps 360 units back. The swaps make old row 1 the new row 0, old row 2
        // the new row 1, and old row 0 the new row 2.
        m_GridArray[0].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[1].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);
        m_GridArray[2].transform.position -= new Vector3(0, 0, GRID_SIZE * 3);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[1], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[2], ref m_GridArray[5]);

        SwapGameObject(ref m_GridArray[6], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[7], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[5]);
    }
    void X_Move_Add_One()
    {
        // The left column (0, 3, 6) jumps 360 units right. The swaps shift the columns so that old
        // column 0 ends up as column 2.
        m_GridArray[0].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[3].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[6].transform.position += new Vector3(GRID_SIZE * 3, 0, 0);

        SwapGameObject(ref m_GridArray[0], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[3], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[6], ref m_GridArray[7]);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
    void X_Move_Sub_One()
    {
        // The right column jumps 360 units left. The swaps make it column 0, with old columns 0
        // and 1 moving to 1 and 2.
        m_GridArray[2].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[5].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);
        m_GridArray[8].transform.position -= new Vector3(GRID_SIZE * 3, 0, 0);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[0]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[3]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[6]);

        SwapGameObject(ref m_GridArray[2], ref m_GridArray[1]);
        SwapGameObject(ref m_GridArray[5], ref m_GridArray[4]);
        SwapGameObject(ref m_GridArray[8], ref m_GridArray[7]);
    }
}
