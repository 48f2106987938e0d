/*
 * Data types describing road obstacles, ornaments and scene objects, plus a component that
 * controls the starting area. RoadBlock holds a section shape and uses a shuffle bag to pick one
 * of two block kinds for that shape. SceneStartObj saves the door positions at Start so a
 * door-break animation can be undone later. It exposes its most recently awakened instance through
 * a static field.
 */
using UnityEngine;

public enum OrnamentID
{
    ORNAMENT_01 = 0,
    /// <summary>
    /// Implicitly 1, so it equals the number of ornament IDs listed before it.
    /// </summary>
    ORNAMENT_END
}
public enum BlockID
{
    BLOCK_Tree = 0,
    BLOCK_Skull = 1,
    BLOCK_FireWall = 2,
    BLOCK_FallTree = 3,
    BLOCK_VINE = 4,
    BLOCK_CRYSTAL = 5,
	/// <summary>
	/// Implicitly 6, the count of block kinds listed before it.
	/// </summary>
	BLOCK_END
}
public enum SectionShapeType
{
	LOW = 0,
	WALL = 1,
	HIGH = 2,
}

public class OrnamentPos
{
    public Vector3 	m_Pos 		= Vector3.zero;
    public OrnamentID m_ID 		= OrnamentID.ORNAMENT_01;
    public float m_YRotate 	= 0;

    public OrnamentPos (Vector3 pos, OrnamentID id, float rotate )
    {
        this.m_Pos = pos;
        this.m_ID 	= id;
        this.m_YRotate = rotate;
    }

}


public class RoadBlock
{
    public BlockID  m_ID;
	public SectionShapeType m_Shape;
    public float    m_Depth;
    public float    m_YRotate;

	/// <summary>
	/// The shape defaults to WALL when the caller omits it.
	/// </summary>
	public RoadBlock(BlockID id, float depth, float rotate, SectionShapeType shape = SectionShapeType.WALL )
	{
		m_ID = id;
		this.m_Depth = depth;
		this.m_YRotate = rotate;
		m_Shape = shape;
	}	

	/// <summary>
	/// The result depends on m_Shape and the drawn value, not on m_ID. For example, LOW with a draw
	/// of 1 gives BLOCK_FallTree, and any other draw gives BLOCK_Skull.
	/// </summary>
	public BlockID GetBlockID()
	{
		// Registers the bag under a fixed key with the values 0 and 1 before every draw.
		Common.Shuffle_INT.CreateShuffleBag( "Random_Road_Block", new int[] { 0, 1} );
		int nSwitch = Common.Shuffle_INT.GetShuffle( "Random_Road_Block"  );

		if( m_Shape == SectionShapeType.WALL )
		{
			if( nSwitch == 1 )
				return BlockID.BLOCK_FireWall;
			else
				return BlockID.BLOCK_Tree;
		}
		else if( m_Shape == SectionShapeType.LOW	)
		{
			if( nSwitch == 1 )
				return BlockID.BLOCK_FallTree;
			else
				return BlockID.BLOCK_Skull;
		}	

		// Reached for HIGH, or for any shape not matched above.
		if( nSwitch == 1 )
			return BlockID.BLOCK_VINE;
		else
			return BlockID.BLOCK_CRYSTAL;
	}


}


public class SceneObj
{
    public SceneObj_ID  m_ID;
    public int          m_Num;

    public SceneObj_Base_Type[] m_TypeArray;
    public Vector3[]            m_ScaleArray;
    public Vector3[]            m_PosArray;

    /// <summary>
    /// The three arrays are parallel: index i in each describes the same object, and each holds num
    /// entries.
    /// </summary>
    public SceneObj( SceneObj_ID id, int num)
    {
        m_ID = id;
        m_Num = num;

        m_TypeArray     = new SceneObj_Base_Type[num];
        m_ScaleArray    = new Vector3[num];
        m_PosArray      = new Vector3[num];
    }
}

public class SceneStartObj : MonoBehaviour
{
    public GameObject m_StartObj = null;
    public GameObject [] m_StartRoad = null;
    public GameObject m_StartRoadSceneObj = null;
    public GameObject m_StartFirstObj = null;
    public Animation m_DoorAnim = null;
    public GameObject [] m_DoorArray = null;
    Vector3[] m_PosArray = null;

    /// <summary>
    /// Set in Awake, so with several instances it refers to whichever one awoke last.
    /// </summary>
    public static SceneStartObj m_pIns = null;

    void Awake()
    {
        m_pIns = this;	
    }

    void Start()
    {
        // Saves each door's local position so ResetAnimDoorBreak can put the doors back; calling
        // that reset before Start runs finds m_PosArray null.
        m_PosArray = new Vector3[m_DoorArray.Length];
        for ( int i = 0; i < m_DoorArray.Length; ++i )
        {
            m_PosArray[i] = m_DoorArray[i].transform.localPosition;
        }
    }

    public void SetActive( bool able )
    {
        // Toggles the start object, every start road piece and the road scene object together;
        // m_StartFirstObj is handled separately by SetFirstRoadActive.
        m_StartObj.SetActiveRecursively( able ) ;
        for( int i = 0; i < m_StartRoad.Length; ++i )
            m_StartRoad[i].SetActiveRecursively( able );
        m_StartRoadSceneObj.SetActiveRecursively( able );
    }

    public void SetFirstRoadActive( bool able )
    {
        // Only shows or hides the renderer; the object itself stays active.
        m_StartFirstObj.renderer.enabled = able;
    }

    public void PlayAnimDoorBreak()
    {
        // Once makes the clip play one time instead of repeating.
        m_DoorAnim[ "DoorBreak" ].wrapMode = WrapMode.Once;
        m_DoorAnim.Play( "DoorBreak" );
    }
    public void ResetAnimDoorBreak()
    {
        // Stops the clip so it no longer drives the doors before their transforms are restored.
        m_DoorAnim.Stop();
        for ( int i = 0; i < m_DoorArray.Length; ++i )
        {
            m_DoorArray[i].transform.localPosition  = m_PosArray[i];
            // Every door gets the same rotation, 90 degrees about Vector3.left; only the positions
            // come from the saved array.
            m_DoorArray[i].transform.localRotation  = Quaternion.AngleAxis( 90, Vector3.left );
        }

    }


}
