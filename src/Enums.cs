// Enums shared by the scripts.

// The first five follow Common.ITEM_KEY_NAME.
public enum Item_Type
{
	Item_Magnet,
	Item_Dash,
	Item_Treasure,
	Item_Spin,
	Item_Multi,
	Item_DoubleCoins,
	Item_DoubleSoul,
	Item_BoostAhead,
}

// ROLE1..ROLE4
public enum RoleType
{
	MAN_HERO,
	GIRL_HERO,
	GIRL_DANCER,
	MAN_MAGICIAN,
}

public enum ROLE_ACTION
{
	ACTION_NONE,
	ACTION_JUMP,
	ACTION_TURN_LEFT,
	ACTION_TURN_RIGHT,
	ACTION_ATTACK,
}

public enum CharacterState
{
	Running,
	Jumping,
	Attacking,
}

// Compared with the attack stat.
public enum AttackLevel
{
	Level_None = 0,
	Level_One = 1,
	Level_Two = 2,
}

public enum DEATH_TYPE
{
	MONSTER,
	BLOCK,
	BURN,
}

// Index into EffectFactory.m_EffectArray.
public enum EFFECT_TYPE
{
	EFFECT_BLOOD,
	EFFECT_PICK,
	EFFECT_MAGICIAN_FIRE,
	EFFECT_MAGICIAN_ICE,
	EFFECT_MAGICIAN_HOLY,
}

public enum TUTORIAL_MESSAGE
{
	SHOW_TIP_LEFT,
	SHOW_TIP_RIGHT,
	SHOW_TIP_UP,
}

public enum RoadType
{
	ROAD_LEFT,
	ROAD_RIGHT,
	ROAD_BOTH_TURN,
}

public enum RoadShapeType
{
	ROAD_LOW,
	ROAD_WALL,
	ROAD_HIGH,
}

public enum RoadHardLevel
{
	ROAD_SIMPLE,
}

public enum RoadID
{
	ROAD_START,
	ROAD_WALL_LEFT,
	ROAD_WALL_RIGHT,
	ROAD_WALL_BOTH,
	ROAD_LOW_RIGHT,
	ROAD_HIGH_LEFT,
}

// Each shape's sections side by side, from STRAIGHT_FLAT to RIGHT_BROKEN.
public enum SectionType
{
	SECTION_NORMAL_STRAIGHT_FLAT,
	SECTION_NORMAL_LINK,
	SECTION_NORMAL_LEFT_BROKEN,
	SECTION_NORMAL_RIGHT_BROKEN,
	SECTION_HIGH_STRAIGHT_FLAT,
	SECTION_HIGH_LINK,
	SECTION_HIGH_SLOPE,
	SECTION_HIGH_RIGHT_BROKEN,
	SECTION_LOW_STRAIGHT_FLAT,
	SECTION_LOW_LINK,
	SECTION_LOW_SLOPE,
	SECTION_LOW_RIGHT_BROKEN,
}

// The ids UIController parses back from the saved daily items.
public enum DAILY_LOGIN_ITEM_TYPE
{
	Daily_Login_Item_None = 0,
	Daily_Login_Item_Gold_01 = 1,
	Daily_Login_Item_Gold_02 = 2,
	Daily_Login_Item_Gold_03 = 3,
	Daily_Login_Item_Gold_04 = 4,
	Daily_Login_Item_01_DoubleCoins = 5,
	Daily_Login_Item_02_DoubleSoul = 6,
	Daily_Login_Item_03_Dash = 7,
}

public enum SceneObj_ID
{
	SCENEOBJ_01,
}

public enum SceneObj_Base_Type
{
	SCENEOBJ_BASE_01,
}
