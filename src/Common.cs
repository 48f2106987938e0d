/*
 * Holds shared game tuning values, stored-preference key strings, price and per-level item tables,
 * and small static helpers that turn road, section and item-level inputs into gameplay answers.
 * Almost everything is public static and mutable, so any caller reads or changes one shared copy.
 * Item helpers differ in indexing: effect and duration lookups take a 1-based level and subtract
 * one, while GetItemPrice indexes its tables with the level as given. Out-of-range lookups fall
 * back to the table's first entry instead of throwing.
 */
using UnityEngine;

public class Common{

	/// <summary>
	/// Instance field, unlike the rest of the class, so it is only reachable through a Common
	/// object.
	/// </summary>
	public  Vector3 MONSTER_LOOK_DIRECTION = new Vector3(0,0,-1);

    //shuffle collections, the obstacle types
    public static ShuffleBagManager<int> Shuffle_INT = new ShuffleBagManager<int>();



    //data used to define path signs relevance to role
    public static float TURN_COMMAND_DISTANCE = 20.0f;

    //data for road 
    public static float ROAD_WIDTH = 2.75f;

    //data for acceleration
    public static float ACCELERATION_RANGE = 0.4f;
    public static float ACCELERATION_DELTA_THRESHOLD = 0.04f;

    //data the role
    public static Vector3 START_POS = new Vector3(0f, -0.1f, -56f);

    //data for coins
    public static float COIN_INTERVAL = 1.5f;
    public static float COIN_SIDE_POS = 1.1f;
    public static float COIN_CENTER_POS = 0.0f;
    public static float COIN_HEIGHT = 0.8f;

    //data for dash
    public static float DASH_SPEED = 30f;
    public static float DASH_TIME = 15f;
    public static float DASH_STOP_TIP = 3.0f;
    public static float DASH_STOP_DIS_TIP = 100f;

    public static bool Debug = false;

	//data for layer
    public static int COIN_LAYER = 9;
    public static int ROAD_BLOCK_COLLIDER = 10;
    public static int OFF_ROAD_BUILDING_COLLIDER = 12;


    
    public static int ProfileMinusOne = -1;

    public static int ProfileZero = 0;

    public static int ProfileOne = 1;

    /// <summary>
    /// Flags are kept as ints, with true and false sharing the values of ProfileOne and
    /// ProfileZero.
    /// </summary>
    public static int ProfileTrue = 1;

    public static int ProfileFalse = 0;

    //playerpref key
    public static string HPID = "_HP";

    public static string ATTACKID = "_ATTACK";

    public static string SOULID = "_SOUL";

    // bllod , soul are all equal 3 
    public static int MAX_HP = 3;

    public static int MAX_ATTACK = 3;

    public static int MAX_SOUL = 3;

    public static int MAX_FEVER = 100;

    public static int MIN_FEVER = 5;

    public static int INT_MINUS_ONE = -1;

    public static Vector3 ROLE_DEAD_POS = new Vector3(100000, -1000, 100000);

    //item key max level
    public static int ITEM_MAXLEVEL = 10;

    /// <summary>
    /// Cap for Item_Spin upgrades; it equals the length of SlotMachinePrice, just as ITEM_MAXLEVEL
    /// equals the length of CommonPrice and the per-level effect tables.
    /// </summary>
    public static int ITEM_SLOTMACHINE_MAX = 5;

    
    //coin sorb dis,
    public static float COIN_SORB_DIS = 5f;

    public static float COIN_SORB_SPEED = 25.0f;

   

    //item index start end

    public static int ITEM_START = 0;

    /// <summary>
    /// ITEM_START and ITEM_END bound indices 0 to 4 inclusive, covering the five entries of
    /// ITEM_KEY_NAME.
    /// </summary>
    public static int ITEM_END = 4;


    

//just for that special way one
    public static float Enemy_Low_Road_Y_Adjust = -0.2f;

    public static float Enemy_Normal_Road_Y_Adjust = 0f;

    public static float Enemy_High_Road_Y_Adjust = 2.05f;

    public static float Coins_Low_Road_Y_Adjust = -0.2f;

    public static float Coins_Normal_Road_Y_Adjust = 0f;

    public static float Coins_High_Road_Y_Adjust = 2.05f;

    public static string[] ITEM_KEY_NAME = new string[] { "ITEM_Magnet", "ITEM_Dash", "ITEM_TreasureBox", "ITEM_SlotMachine", "ITEM_MultiCoin" };

    /// <summary>
    /// Three rows of five columns; the column count matches ITEM_SLOTMACHINE_MAX.
    /// </summary>
    public static int[,] SLOTMACHINE =new int[3,5] {{500,800,1100,1400,1700},
                                                  {100,150,200,250,300},
                                                 {500,600,700,800,1000}};



                                              

    //coin data   item price
    private static int[] CommonPrice = new int[]{500,1000,2500,5000,10000,15000,20000,25000,35000,50000};

    /// <summary>
    /// Indexed directly by level in GetItemPrice, so level 0 reads 500 and level 4 reads 10000.
    /// </summary>
    private static int[] SlotMachinePrice = new int[]{500,1000,2000,5000,10000};


    /// <summary>
    /// Read by GetItemNameIndex with level minus one, so level 6 reads index 5 and yields 2.
    /// </summary>
    public static int[] ItemNameChange = new int[] { 0, 0, 1, 1, 1, 2, 2, 3, 3, 3 };  //10 level


    //magnet time
    private static int[] MagnetTime = new int[] {8,10,12,14,16,18,20,22,24,26};

    //dash dis
    private static int[] DashDis = new int[] {400,500,600,700,800,900,1000,1100,1200,1300};

    //treasur num
    private static int[] TreasureNum = new int[] {50,100,150,200,250,350,450,550,650,800};

        //multi coin
    private static int[] MultiCoin = new int[] {1500,1000,3000,2500,2000,5000,4000,7000,6000,5000};



    ///doubl coins price
    public static int PriceDoubleCoins = 4000;

    public static int PriceDoubleSoul = 3000;

    public static int PriceBoostAhead = 2000;

    public static int ItemSpinNum = 1;
    


//data for skills

    public static string[]  SkillName = new string[] {"_HP","_ATTACK","_SOUL"}; //3 skill

    public static int SKILL_MAX = 3;

    public static int ROLE_SKILL_POINT = 9;
    //skill price    //3  4 skills
    public static int[,] SKILL_PRICE = new int[4,3] { { 1000, 3000, 0 }, { 3000, 6000, 0 }, { 5000, 10000, 0 }, { 5000, 15000, 0 } };


  
//data for heroes

    public static int[] HERO_UNLOCK_PRICE = new int[] { 0, 5000, 10000, 20000 }; //4 heros

    public static int[] HeroAttackPower = new int[] {  5 ,10 ,15 }; //levels

//data for price

    public static int RESURRECT_PRICE_BASE = 500; 

    public static float RESURRECT_PRICE_EX = 2.0f; 





//gameplay logic function
    public static bool TURN_MATCH_ROAD(RoadType type, ROLE_ACTION act) {
        // A both-turn road matches every action passed in, turn or not.
        if (type == RoadType.ROAD_BOTH_TURN) return true;
        if (type == RoadType.ROAD_LEFT && act == ROLE_ACTION.ACTION_TURN_LEFT) return true;
        if (type == RoadType.ROAD_RIGHT && act == ROLE_ACTION.ACTION_TURN_RIGHT) return true;
        return false;
    }

    public static float CalculateJumpVerticalSpeed(float height, float gravity) {
        // Speed at which an upward launch just reaches the given height under constant gravity;
        // height 2 and gravity 20 give sqrt(80), about 8.94.
        return Mathf.Sqrt(2.0f * height * gravity);
    }

    public static SectionType OppositeSectionType(SectionType type) {
        // Mirrors only the two broken variants; every other section type comes back unchanged.
        if (type == SectionType.SECTION_NORMAL_LEFT_BROKEN) return SectionType.SECTION_NORMAL_RIGHT_BROKEN;
        if (type == SectionType.SECTION_NORMAL_RIGHT_BROKEN) return SectionType.SECTION_NORMAL_LEFT_BROKEN;
        return type;
    }

    public static SectionShapeType GetSectionShapeType(SectionType type) {
        // These range checks rely on each shape's SectionType values being declared contiguously
        // from STRAIGHT_FLAT to RIGHT_BROKEN; a type in none of the ranges is treated as WALL.
        if (type >= SectionType.SECTION_NORMAL_STRAIGHT_FLAT && type <= SectionType.SECTION_NORMAL_RIGHT_BROKEN) return SectionShapeType.WALL;
        if (type >= SectionType.SECTION_HIGH_STRAIGHT_FLAT && type <= SectionType.SECTION_HIGH_RIGHT_BROKEN) return SectionShapeType.HIGH;
        if (type >= SectionType.SECTION_LOW_STRAIGHT_FLAT && type <= SectionType.SECTION_LOW_RIGHT_BROKEN) return SectionShapeType.LOW;
        return SectionShapeType.WALL;
    }

    public static bool GenerateSceneObj(SectionType type) {
        // Link and slope sections report false; every other type reports true.
        if (type == SectionType.SECTION_NORMAL_LINK || type == SectionType.SECTION_HIGH_LINK || type == SectionType.SECTION_HIGH_SLOPE || type == SectionType.SECTION_LOW_LINK || type == SectionType.SECTION_LOW_SLOPE) return false;
        return true;
    }

    public static int FeverNum(int level) {
        // Levels 1 to 3 map to 9, 12 and 15; any other level, including 0 or negatives, gives 5,
        // the same value as MIN_FEVER.
        if (level==1)
        {return 9;}
        else if (level==2)
        {
            return 12;
        }
        else if (level==3)
        {
            return 15;
        }
        else
        {
            return 5;
        }
    }

    public static bool BItemMaxLevel(Item_Type item,int level)
    {
        int maxLevel=ITEM_MAXLEVEL;
        if (item==Item_Type.Item_Spin)
        {
            maxLevel=ITEM_SLOTMACHINE_MAX;
        }
             
        // True only when level equals the cap exactly, so a level past the cap reports false here
        // while BItemCanUpgrade also reports false.
        if (level==maxLevel)
        {
            return true;
        }

        return false;
    }

    public static bool BItemCanUpgrade(Item_Type item, int level) {

        int maxLevel = ITEM_MAXLEVEL;
        if (item == Item_Type.Item_Spin) {
            maxLevel = ITEM_SLOTMACHINE_MAX;
        }
        // Level 9 of a common item can still upgrade; level 10, or 5 for Item_Spin, cannot.
        if (level >= maxLevel) {
            return false;
        }

        return true;
    }

    public static int GetItemPrice(Item_Type item, int level) {
        if(item == Item_Type.Item_Spin)
        {

            // Out-of-range levels, such as 5 or -1 for Item_Spin, are charged the first price,
            // 500.
            if (level < 0 || level >= SlotMachinePrice.Length)
            {

                return SlotMachinePrice[0];
            }


            return SlotMachinePrice[level];
        }

        if (level < 0 || level >= CommonPrice.Length) {

            return CommonPrice[0];
        }


        return CommonPrice[level];
    }


    /// <summary>
    /// return the value show this iem effet number. level index need to minus one !
    /// </summary>
    /// <param name="item"></param>
    /// <param name="level"></param>
    /// <returns></returns>
    public static int GetItemEffectNum(Item_Type item,int level)
    {
        // Converts the 1-based level to a table index; level 1 reads the first entry.
        int index=level-1;

        if (item==Item_Type.Item_Magnet)
        {
            return GetArrayResult(index,ref MagnetTime);
        }
        else if (item==Item_Type.Item_Dash)
        {
            return GetArrayResult(index,ref DashDis);
        }
        else if (item==Item_Type.Item_Treasure)
        {
            return GetArrayResult(index, ref TreasureNum);
        }
        else if (item==Item_Type.Item_Multi)
        {
            return GetArrayResult(index,ref MultiCoin);
        }

        // Item types without an effect table, such as Item_Spin, get -1.
        return Common.INT_MINUS_ONE;
    }

    public static int GetItemNameIndex(Item_Type item, int level)
    {
        int index = level - 1;

        if (item == Item_Type.Item_Multi)
        {
            // Only Item_Multi has a name table; other types get -1.
            return GetArrayResult(index, ref ItemNameChange);
        }

        return Common.INT_MINUS_ONE;
    }



    /// <summary>
    /// auto get the somethings's value with the index out of range protect!
    /// </summary>
    /// <param name="index"></param>
    /// <param name="array"></param>
    /// <returns></returns>
    private static int GetArrayResult(int index,ref int[] array)
    {
        // An out-of-range index returns the first entry, so level 0 or 11 behaves like level 1.
        if (index<0||index>=array.Length)
        {
            return array[0];
        }

        return array[index];
    }

   
    //item magnet level num 1 is level1
    public static int ItemMagnetTime(int level) {

        int index = level - 1;
        // Same lookup as GetItemEffectNum for Item_Magnet: level 3 gives 12, an invalid level
        // gives 8.
        if (index >= 0 && index < MagnetTime.Length)
        {
            return MagnetTime[index];
        }
        return MagnetTime[0];
    
    }


    public static float ItemDashTime(int level) {

        int index = level - 1;
        int dis = DashDis[0];
        if (index >= 0 && index < DashDis.Length)
        {
            dis = DashDis[index];
        }
        // Turns the dash distance into a time by dividing by 35; level 1 gives 400 / 35, about
        // 11.43, and level 10 gives 1300 / 35, about 37.14.
        return dis / 35f;


    }

    public static int ItemTreasureCoinNum(int level) {


        int index = level - 1;
        if (index >= 0 && index < TreasureNum.Length)
        {
            return TreasureNum[index];
        }
        return TreasureNum[0];
    }

    public static float GetSectionCameraHeight(SectionType type) {
        // Maps the section to its shape first, so the height depends only on which shape range the
        // type falls in.
        SectionShapeType shapeType = GetSectionShapeType(type);
        if (shapeType == SectionShapeType.WALL) return 5.93f;
        if (shapeType == SectionShapeType.HIGH) return 7.93f;
        if (shapeType == SectionShapeType.LOW) return 4.88f;
        return 5.93f; //default case
    }
 
}
