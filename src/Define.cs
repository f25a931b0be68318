// Kinds shared by the game's tables and saves. Each table of sParamManager is indexed by its kind,
// NONE (-1) marks "no kind", and NUM is the count.

/// <summary>
/// The five islands, in the order of map_01..map_05 and of the save's map keys.
/// </summary>
public enum MAP_KIND
{
	NONE = -1,
	BRINONO_LAND = 0,
	SNOW_LAND,
	JUNGLE,
	RESORT,
	SKY_LAND,
	NUM
}

/// <summary>
/// Rows of p_FishParam: the fish, then other catches (objects), then the three shadows that swim
/// to the lure before the catch shows itself. Data keeps 165 book entries.
/// </summary>
public enum FISH_INDEX
{
	NONE = -1,
	FISH_001,
	FISH_002,
	FISH_003,
	FISH_004,
	FISH_005,
	FISH_006,
	FISH_007,
	FISH_008,
	FISH_009,
	FISH_010,
	FISH_011,
	FISH_012,
	FISH_013,
	FISH_014,
	FISH_015,
	FISH_016,
	FISH_017,
	FISH_018,
	FISH_019,
	FISH_020,
	FISH_021,
	FISH_022,
	FISH_023,
	FISH_024,
	FISH_025,
	FISH_026,
	FISH_027,
	FISH_028,
	FISH_029,
	FISH_030,
	FISH_031,
	FISH_032,
	FISH_033,
	FISH_034,
	FISH_035,
	FISH_036,
	FISH_037,
	FISH_038,
	FISH_039,
	FISH_040,
	FISH_041,
	FISH_042,
	FISH_043,
	FISH_044,
	FISH_045,
	FISH_046,
	FISH_047,
	FISH_048,
	FISH_049,
	FISH_050,
	FISH_051,
	FISH_052,
	FISH_053,
	FISH_054,
	FISH_055,
	FISH_056,
	FISH_057,
	FISH_058,
	FISH_059,
	FISH_060,
	FISH_061,
	FISH_062,
	FISH_063,
	FISH_064,
	FISH_065,
	FISH_066,
	FISH_067,
	FISH_068,
	FISH_069,
	FISH_070,
	FISH_071,
	FISH_072,
	FISH_073,
	FISH_074,
	FISH_075,
	FISH_076,
	FISH_077,
	FISH_078,
	FISH_079,
	FISH_080,
	FISH_081,
	FISH_082,
	FISH_083,
	FISH_084,
	FISH_085,
	FISH_086,
	FISH_087,
	FISH_088,
	FISH_089,
	FISH_090,
	FISH_091,
	FISH_092,
	FISH_093,
	FISH_094,
	FISH_095,
	FISH_096,
	FISH_097,
	FISH_098,
	FISH_099,
	FISH_100,
	FISH_101,
	FISH_102,
	FISH_103,
	FISH_104,
	FISH_105,
	FISH_106,
	FISH_107,
	FISH_108,
	FISH_109,
	FISH_110,
	FISH_111,
	FISH_112,
	FISH_113,
	FISH_114,
	FISH_115,
	FISH_116,
	FISH_117,
	FISH_118,
	FISH_119,
	FISH_120,
	FISH_121,
	FISH_122,
	FISH_123,
	FISH_124,
	FISH_125,
	FISH_126,
	FISH_127,
	FISH_128,
	FISH_129,
	FISH_130,
	FISH_131,
	FISH_132,
	FISH_133,
	FISH_134,
	FISH_135,
	FISH_136,
	FISH_137,
	FISH_138,
	FISH_139,
	FISH_140,
	FISH_141,
	FISH_142,
	FISH_143,
	FISH_144,
	FISH_145,
	FISH_146,
	FISH_147,
	FISH_148,
	FISH_149,
	FISH_150,
	FISH_151,
	FISH_152,
	FISH_153,
	FISH_154,
	FISH_155,
	FISH_156,
	FISH_157,
	OBJ_001,
	OBJ_002,
	OBJ_003,
	OBJ_004,
	OBJ_005,
	SHADOW_SMALL,
	SHADOW_MEDIUM,
	SHADOW_LARGE,
	NUM
}

/// <summary>
/// Rows of p_QuestParam; QE_001 is the tutorial quest.
/// </summary>
public enum QUEST_KIND
{
	NONE = -1,
	QE_001,
	QE_002,
	QE_003,
	QE_004,
	QE_005,
	QE_006,
	QE_007,
	QE_008,
	QE_009,
	QE_010,
	QE_011,
	QE_012,
	QE_013,
	QE_014,
	QE_015,
	QE_016,
	QE_017,
	QE_018,
	QE_019,
	QE_020,
	QE_021,
	QE_022,
	QE_023,
	QE_024,
	QE_025,
	QE_026,
	QE_027,
	QE_028,
	QE_029,
	QE_030,
	NUM
}

/// <summary>
/// How rare a fish is: A is the rarest (five stars), E the commonest (one star).
/// </summary>
public enum FISH_RARITY
{
	NONE = -1,
	A = 0,
	B,
	C,
	D,
	E,
	NUM
}

/// <summary>
/// Size grade of a catch: A is the biggest, E the smallest.
/// </summary>
public enum FISH_SIZE_RARITY
{
	NONE = -1,
	A = 0,
	B,
	C,
	D,
	E,
}

/// <summary>
/// Grade of an item's spec: CLASS_A is the best (five stars).
/// </summary>
public enum ITEM_SPEC
{
	CLASS_A = 0,
	CLASS_B,
	CLASS_C,
	CLASS_D,
	CLASS_E,
}

public enum FISH_KIND
{
	FISH = 0,
	ANOTHER,
	SHADOW,
}

/// <summary>
/// How the bear holds a catch; AUTO decides by its size.
/// </summary>
public enum FISH_HAND_KIND
{
	AUTO = 0,
	NOMAL,
	MIDDLE,
	BIG,
}

/// <summary>
/// Extra objects of a map (p_MapExtParam).
/// </summary>
public enum MAP_EXT_KIND
{
	DRIFT_ICE = 0,
	DINOSAUR_00,
	DINOSAUR_01,
}

public enum QUEST_STATE
{
}

/// <summary>
/// What a quest gives when it is cleared.
/// </summary>
public enum QUEST_REMUNERATION
{
	NONE = -1,
	ROD,
	LURE,
	REEL,
	DRINK,
	SHIP_PARTS,
	POINT,
	EXP,
	BRINONO_CLOTH,
}

// Named in using lines of Main.7.cs.
namespace MapDefine { }
namespace GUIDefine { }
namespace GuideDefine { }
