/*
 * Checks Common's lookup tables and formulas, ShuffleBagManager and RoadBlock's choice of block
 * kind, without running a session. Out-of-range levels show the tables' fallbacks: prices and
 * fever values fall back to the first entry, while effects and times at level 0 or beyond the cap
 * use the level-1 value.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class RulesTests
{
	[Fact]
	public void ItemPricesFallBackToTheFirstOutOfRange()
	{
		// Dash has prices for levels 0 to 9 (50000 at 9). Level 10 and level -1 both fall back to
		// the level-0 price of 500, and Spin's table ends at level 4.
		Assert.Equal(500, Common.GetItemPrice(Item_Type.Item_Magnet, 0));
		Assert.Equal(50000, Common.GetItemPrice(Item_Type.Item_Dash, 9));
		Assert.Equal(500, Common.GetItemPrice(Item_Type.Item_Dash, 10));
		Assert.Equal(500, Common.GetItemPrice(Item_Type.Item_Dash, -1));
		Assert.Equal(10000, Common.GetItemPrice(Item_Type.Item_Spin, 4));
		Assert.Equal(500, Common.GetItemPrice(Item_Type.Item_Spin, 5));
	}

	[Fact]
	public void ItemLevelsStopAtTheirCap()
	{
		// BItemMaxLevel matches the cap exactly: 10 for magnet and 5 for spin. Level 11 is not
		// counted as max, and BItemCanUpgrade is false there as well.
		Assert.True(Common.BItemMaxLevel(Item_Type.Item_Magnet, 10));
		Assert.False(Common.BItemMaxLevel(Item_Type.Item_Magnet, 11));
		Assert.True(Common.BItemMaxLevel(Item_Type.Item_Spin, 5));
		Assert.True(Common.BItemCanUpgrade(Item_Type.Item_Magnet, 9));
		Assert.False(Common.BItemCanUpgrade(Item_Type.Item_Magnet, 11));
		Assert.True(Common.BItemCanUpgrade(Item_Type.Item_Spin, 4));
		Assert.False(Common.BItemCanUpgrade(Item_Type.Item_Spin, 5));
	}

	[Fact]
	public void ItemEffectsFollowTheLevelFromOne()
	{
		Assert.Equal(8, Common.GetItemEffectNum(Item_Type.Item_Magnet, 1));
		// Level 0 reads as level 1, so both give 8.
		Assert.Equal(8, Common.GetItemEffectNum(Item_Type.Item_Magnet, 0));
		Assert.Equal(1300, Common.GetItemEffectNum(Item_Type.Item_Dash, 10));
		Assert.Equal(100, Common.GetItemEffectNum(Item_Type.Item_Treasure, 2));
		Assert.Equal(3000, Common.GetItemEffectNum(Item_Type.Item_Multi, 3));
		// Spin has no effect number (-1), and magnet has no name index.
		Assert.Equal(-1, Common.GetItemEffectNum(Item_Type.Item_Spin, 1));
		Assert.Equal(0, Common.GetItemNameIndex(Item_Type.Item_Multi, 1));
		Assert.Equal(3, Common.GetItemNameIndex(Item_Type.Item_Multi, 10));
		Assert.Equal(-1, Common.GetItemNameIndex(Item_Type.Item_Magnet, 1));
		Assert.Equal(10, Common.ItemMagnetTime(2));
		// Level 11 is past the magnet table and gives 8, the level-1 value.
		Assert.Equal(8, Common.ItemMagnetTime(11));
		// Dash lasts 400/35, about 11.43 s, at both level 0 and level 1.
		Assert.Equal(400f / 35f, Common.ItemDashTime(1), 3);
		Assert.Equal(400f / 35f, Common.ItemDashTime(0), 3);
		Assert.Equal(800, Common.ItemTreasureCoinNum(10));
		Assert.Equal(50, Common.ItemTreasureCoinNum(0));
	}

	[Fact]
	public void FeverAndJumpFollowTheirFormulas()
	{
		// The fever table holds 5, 9, 12 and 15 for levels 0 to 3. Level 4 falls back to the first
		// entry, 5.
		Assert.Equal(new[] { 5, 9, 12, 15, 5 }, new[] { 0, 1, 2, 3, 4 }.Select(Common.FeverNum));
		// This matches sqrt(2 · 2 · 20) = sqrt(80), about 8.944, the speed that reaches height 2
		// against gravity 20.
		Assert.Equal(8.944f, Common.CalculateJumpVerticalSpeed(2, 20), 3);
	}

	[Fact]
	public void TurnsMatchTheRoadType()
	{
		// A both-way road accepts either turn, a one-way road accepts only its own side, and a
		// non-turn action such as a jump never matches.
		Assert.True(Common.TURN_MATCH_ROAD(RoadType.ROAD_BOTH_TURN, ROLE_ACTION.ACTION_TURN_LEFT));
		Assert.True(Common.TURN_MATCH_ROAD(RoadType.ROAD_BOTH_TURN, ROLE_ACTION.ACTION_TURN_RIGHT));
		Assert.True(Common.TURN_MATCH_ROAD(RoadType.ROAD_LEFT, ROLE_ACTION.ACTION_TURN_LEFT));
		Assert.False(Common.TURN_MATCH_ROAD(RoadType.ROAD_LEFT, ROLE_ACTION.ACTION_TURN_RIGHT));
		Assert.True(Common.TURN_MATCH_ROAD(RoadType.ROAD_RIGHT, ROLE_ACTION.ACTION_TURN_RIGHT));
		Assert.False(Common.TURN_MATCH_ROAD(RoadType.ROAD_RIGHT, ROLE_ACTION.ACTION_JUMP));
	}

	[Fact]
	public void SectionsMapToTheirShape()
	{
		// The normal broken sections swap left and right, but LOW_RIGHT_BROKEN maps to itself.
		Assert.Equal(SectionType.SECTION_NORMAL_RIGHT_BROKEN, Common.OppositeSectionType(SectionType.SECTION_NORMAL_LEFT_BROKEN));
		Assert.Equal(SectionType.SECTION_NORMAL_LEFT_BROKEN, Common.OppositeSectionType(SectionType.SECTION_NORMAL_RIGHT_BROKEN));
		Assert.Equal(SectionType.SECTION_LOW_RIGHT_BROKEN, Common.OppositeSectionType(SectionType.SECTION_LOW_RIGHT_BROKEN));
		Assert.Equal(SectionShapeType.WALL, Common.GetSectionShapeType(SectionType.SECTION_NORMAL_LEFT_BROKEN));
		Assert.Equal(SectionShapeType.HIGH, Common.GetSectionShapeType(SectionType.SECTION_HIGH_SLOPE));
		Assert.Equal(SectionShapeType.LOW, Common.GetSectionShapeType(SectionType.SECTION_LOW_STRAIGHT_FLAT));
		// Link and slope sections get no scene objects, while a flat normal straight does.
		Assert.False(Common.GenerateSceneObj(SectionType.SECTION_HIGH_LINK));
		Assert.False(Common.GenerateSceneObj(SectionType.SECTION_LOW_SLOPE));
		Assert.True(Common.GenerateSceneObj(SectionType.SECTION_NORMAL_STRAIGHT_FLAT));
		// Camera height follows the section's level: normal 5.93, high 7.93 (2 more) and low 4.88.
		Assert.Equal(5.93f, Common.GetSectionCameraHeight(SectionType.SECTION_NORMAL_LINK));
		Assert.Equal(7.93f, Common.GetSectionCameraHeight(SectionType.SECTION_HIGH_RIGHT_BROKEN));
		Assert.Equal(4.88f, Common.GetSectionCameraHeight(SectionType.SECTION_LOW_LINK));
	}

	[Fact]
	public void ShuffleBagGivesEveryItemOncePerPass()
	{
		ShuffleBagManager<int> bags = new ShuffleBagManager<int>();
		Assert.True(bags.CreateShuffleBag("bag", 1, 2, 3));
		// A second bag under the same name is refused, and the original 1, 2, 3 bag stays in
		// place.
		Assert.False(bags.CreateShuffleBag("bag", 7));
		for (int pass = 0; pass < 3; pass++)
			Assert.Equal(new[] { 1, 2, 3 }, Enumerable.Range(0, 3).Select(i => bags.GetShuffle("bag")).OrderBy(i => i));
		// Drawing from an unknown bag name returns 0, the default for int.
		Assert.Equal(0, bags.GetShuffle("none"));
	}

	[Fact]
	public void BlocksTakeTheirKindFromTheShape()
	{
		Dictionary<SectionShapeType, BlockID[]> kinds = new Dictionary<SectionShapeType, BlockID[]>
		{
			{ SectionShapeType.WALL, new[] { BlockID.BLOCK_Tree, BlockID.BLOCK_FireWall } },
			{ SectionShapeType.LOW, new[] { BlockID.BLOCK_Skull, BlockID.BLOCK_FallTree } },
			{ SectionShapeType.HIGH, new[] { BlockID.BLOCK_VINE, BlockID.BLOCK_CRYSTAL } },
		};
		foreach (KeyValuePair<SectionShapeType, BlockID[]> kind in kinds)
		{
			// The block is built as a Tree for every shape, but GetBlockID draws from the shape's
			// own two kinds. Four draws, made distinct and sorted by enum value, must give exactly
			// the shape's pair.
			RoadBlock block = new RoadBlock(BlockID.BLOCK_Tree, 10, 0, kind.Key);
			Assert.Equal(kind.Value, Enumerable.Range(0, 4).Select(i => block.GetBlockID()).Distinct().OrderBy(b => b));
		}
	}
}
