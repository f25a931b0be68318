/*
 * Holds the game's parameter tables for lures, rods, reels, maps, map extensions, levels, clothes,
 * fish, boats and quests, plus fishing tuning values, all set in the inspector. Awake stores the
 * instance in a static field, and the static getters read their values through it, so Awake must
 * have run before any static getter is called. When Property.debugLog is on, Awake also
 * cross-checks the tables and reports each problem with Debug.Log, LogWarning or LogError instead
 * of stopping. The instance getters index the tables by kind and return null when the index is out
 * of range, except where noted.
 */
using UnityEngine;
using ex2D;

/// <summary>
/// パラメータマネージャー
/// </summary>
public class sParamManager : MonoBehaviour {
	
	/// <summary>
	/// Each table is indexed by its kind value; Awake's debug checks expect the rod, lure, reel,
	/// boat, fish and quest tables to have exactly as many entries as their enum's NUM.
	/// </summary>
	public LureParam[] p_LureParam;
	public RodParam[] p_RodParam;
	public ReelParam[] p_ReelParam;
	public MapParam[] p_MapParam;
	public MapExtParam[] p_MapExtParam;
	/// <summary>
	/// Indexed directly by level, so it needs Data.MaxLevel + 1 entries (levels 0 through
	/// MaxLevel); for example, a MaxLevel of 50 needs 51 entries.
	/// </summary>
	public LevelParam[] p_LevelParam;
	public BrinonoClothesParam[] p_BrinonoClothesParam;
	public FishParam[] p_FishParam;
	public BoatParam[] p_BoatParam;
	public QuestParam[] p_QuestParam;
	
	public double HungryMinutes = 5;
	public double SpecialMinutes = 10;

	public float RodNonHitHeight;

	public float FightTimeMax = 60.0f;
	public float CastMinDis = 30.0f;
	public float CastMaxDis = 50;
	public float CastShakePower = 1.5f;
	public float CastAngleYMax = 60.0f;
	/// <summary>
	/// Must stay below CastMinDis; Awake's debug check logs an error otherwise.
	/// </summary>
	public float FishArrivalMinDistance = 15; //Cast位置からこの距離まで来たらGetできる
	public float FishEscapeDistance = 60;
	public float EscapeSwipeWidth = 120;
	public float FishingGetRange = 7;
	public float RodYAngleMax = 25.0f;
	/// <summary>
	/// Being const, this value is fixed at compile time and Unity does not serialize it, so unlike
	/// its neighbours it cannot be changed in the inspector.
	/// </summary>
	public const float RodYEscapePullPower = 0.01f;
	public float FishPowerNormalize = 10;
	public float FishActionMin = 0.1f;
	public float FishActionMax = 0.2f;
	public float FishEscapeSpeed = 0.5f;
	public float FishSmallSize = 0;
	public float FishMiddleSize = 60;
	public float FishBigSize = 300;
	public float FishScaleMax = 0.2f; //Excel Atari //
	public Vector2 TouchCompe = Vector2.zero;

	/// <summary>
	/// One color per map kind, read by GetFishShadowColor with the map kind as the index.
	/// </summary>
	public Color[] FishShadowColor = new Color[(int)MAP_KIND.NUM]; 
	
	/// <summary>
	/// Minimums start at -1 and maximums at 0; nothing in this file assigns them, and Awake only
	/// logs the hit point pairs.
	/// </summary>
	public static int LureHitPointMin = -1;
	public static int LureHitPointMax;
	public static int ReelHitPointMin = -1;
	public static int ReelHitPointMax;
	public static float ReelRangeMin = -1;
	public static float ReelRangeMax;
	public static int RodHitPointMin = -1;
	public static int RodHitPointMax;
	public static float RodAttackMin = -1;
	public static float RodAttackMax;
	
	/// <summary>
	/// Set to the instance whose Awake ran last; every static getter dereferences it.
	/// </summary>
	static sParamManager self;
	
	/// <summary>
	/// self is assigned before the debug block so the static getters work even when debug logging
	/// is off.
	/// </summary>
	void Awake() {
		self = this;
		if( Property.debugLog ) {
			Debug.Log( "LureHitPointMin " + LureHitPointMin );
			Debug.Log( "LureHitPointMax " + LureHitPointMax );
			Debug.Log( "ReelHitPointMin " + ReelHitPointMin );
			Debug.Log( "ReelHitPointMax " + ReelHitPointMax );
			Debug.Log( "RodHitPointMin " + RodHitPointMin );
			Debug.Log( "RodHitPointMax " + RodHitPointMax );
			if( FishArrivalMinDistance >= CastMinDis ) {
				Debug.LogError("sParamManager::Start Check Error!! FishArrivalMinDistance >= CastMinDis");
			}
			
			if( p_LureParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_LureParam");
			}
			for( int i = 0; i < p_LureParam.Length; i++ ) {
				if( p_LureParam[i].Name.Length != p_LureParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_LureParam " + i );
				}
				// An entry must start with no prefab object and a reference count of zero; either
				// one being set is reported.
				if( p_LureParam[i].PrefabObject != null || p_LureParam[i].PrefabRefCount > 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_LureParam " + i );
				}
			}
			
			if( p_RodParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_RodParam");
			}
			for( int i = 0; i < p_RodParam.Length; i++ ) {
				if( p_RodParam[i].Name.Length != p_RodParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_RodParam " + i );
				}
				if( p_RodParam[i].PrefabObject != null || p_RodParam[i].PrefabRefCount > 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_RodParam " + i );
				}
			}
			
			if( p_ReelParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_ReelParam");
			}
			for( int i = 0; i < p_ReelParam.Length; i++ ) {
				if( p_ReelParam[i].Name.Length != p_ReelParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_ReelParam " + i );
				}
				if( p_ReelParam[i].PrefabObject != null || p_ReelParam[i].PrefabRefCount > 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_ReelParam " + i );
				}
			}
			
			if( p_MapParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_MapParam");
			}
			for( int i = 0; i < p_MapParam.Length; i++ ) {
				if( p_MapParam[i].Name.Length != p_MapParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_MapParam " + i );
				}
				if( p_MapParam[i].PrefabRefCount != 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_MapParam " + i );
				}
				if( p_MapParam[i].PrefabObject != null ) {
					Debug.LogError("sParamManager::Start Check Error!! p_MapParam " + i );
				}
				// Exactly nine fish area prefabs are checked for each map, so each map's
				// PrefabFishAreaObj array must hold at least nine entries.
				for( int j = 0; j < 9; j++ ) {
					if( p_MapParam[i].PrefabFishAreaObj[j] == null ) {
						Debug.LogError("sParamManager::Start Check Error!! p_MapParam " + i + " PrefabFishAreaObj[ " + j + "]");
					}
				}
			}
			
			if( p_MapExtParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_MapExtParam");
			}
			for( int i = 0; i < p_MapExtParam.Length; i++ ) {
				// Compares each pair once (j starts after i) and reports the kind of the later
				// duplicate, because GetMapExtParam returns only the first match.
				for( int j = i + 1; j < p_MapExtParam.Length; j++ ) {
					if( p_MapExtParam[i].ExtKind == p_MapExtParam[j].ExtKind ) {
						Debug.LogError("sParamManager::Start Check Error!! p_MapExtParam " + p_MapExtParam[j].ExtKind );
					}
				}
				if( p_MapExtParam[i].PrefabObject != null ) {
					Debug.LogError("sParamManager::Start Check Error!! p_MapExtParam " + i );
				}
			}
			int expMax = 0;
			int hpMax = 0;
			// Checks that the table has one more entry than Data.MaxLevel, matching
			// GetLevelParam's bounds.
			if( p_LevelParam.Length -1 != (int)Data.MaxLevel ) {
				Debug.LogError("p_LevelParam.Length(" + p_LevelParam.Length + ") != Data.MaxLevel( " + (int)Data.MaxLevel + " ) " );
			}
			// The running maxima start from entry 0, so at i = 0 the entry is compared with itself
			// and never fails.
			if( p_LevelParam.Length > 0 ) {
				expMax = p_LevelParam[0].Exp;
				hpMax = p_LevelParam[0].HitPoint;
			}
			else {
				Debug.LogError("sParamManager::Start Check Error!! p_LevelParam");
			}
			// Exp and HitPoint must not go down from one level to the next, but the Exp check
			// skips the last entry; for Exp values 100, 250, 0, only the final 0 gets through
			// without an error.
			for( int i = 0; i < p_LevelParam.Length; i++ ) {
				if( p_LevelParam[i].Exp < expMax && i != p_LevelParam.Length-1 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_LevelParam[ i ].Exp " + i + "Lv" );
				}
				if( p_LevelParam[i].HitPoint < hpMax ) {
					Debug.LogError("sParamManager::Start Check Error!! p_LevelParam[ i ].Exp " + i + "Lv" );
				}
				expMax = p_LevelParam[i].Exp;
				hpMax = p_LevelParam[i].HitPoint;
			}
			
			if( p_BrinonoClothesParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_BrinonoClothesParam");
			}
			for( int i = 0; i < p_BrinonoClothesParam.Length; i++ ) {
				if( p_BrinonoClothesParam[i].Name.Length != p_BrinonoClothesParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_BrinonoClothesParam " + i );
				}
			}
			
			// The 15 slots are five maps times three fishing points, so slot = map * 3 + point;
			// for example, map 2, Point3 is slot 8.
			bool[] checkFishFlag = new bool[15];
			int[] countFishFlag = new int[15];
			// The rarity counts are laid out as map * 15 + point * 5 + rarity; these fixed strides
			// match the array size only when there are three fishing points and five rarities.
			int[] fishRarity = new int[5 * (int)MapBase.FISHING_POINT.NUM * (int)FISH_RARITY.NUM];
			
			if( p_FishParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_FishParam");
			}
			if( p_FishParam.Length != (int)FISH_INDEX.NUM ) {
				Debug.LogError("sParamManager::Start Check Error!! FISH_KIND.NUM");
			}
			for( int i = 0; i < p_FishParam.Length; i++ ) {
				if( p_FishParam[i].Name.Length != p_FishParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam " + i );
				}
				if( p_FishParam[i].PrefabRefCount != 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam.PrefabRefCount " + i );
				}
				if( p_FishParam[i].PrefabName == string.Empty ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam.PrefabName " + i );
				}
				if( p_FishParam[i].PrefabObject != null ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam.PrefabObject " + i );
				}
				if( p_FishParam[i].SizeMin > p_FishParam[i].SizeMax ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam[ i ].SizeMin SizeMax " + i );
				}
				if( p_FishParam[i].AppearancePer <= 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam[ i ].AppearancePer " + i );
				}
				if( p_FishParam[i].Kind != FISH_KIND.SHADOW && p_FishParam[i].Point <= 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam[ i ].Point " + i );
				}
				if( p_FishParam[i].Kind != FISH_KIND.SHADOW && p_FishParam[i].Exp <= 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_FishParam[ i ].Exp " + i );
				}
			
				// MapSelect holds one entry per map, and each entry has three point flags.
				for( int j = 0; j < p_FishParam[i].MapSelect.Length; j++ ) {
					if( p_FishParam[i].MapSelect[j].Point1 ) {
						checkFishFlag[j*3+0] = true;
						countFishFlag[j*3+0]++;
						
						// For example, a fish of rarity 3 at map 2, Point2 adds to slot 2 * 15 + 5
						// + 3 = 38.
						fishRarity[ j*15 + 0 + (int)p_FishParam[i].Rarity ]++;
					}
					if( p_FishParam[i].MapSelect[j].Point2 ) {
						checkFishFlag[j*3+1] = true;
						countFishFlag[j*3+1]++;
				
						fishRarity[ j*15 + 5 + (int)p_FishParam[i].Rarity ]++;
					}
					if( p_FishParam[i].MapSelect[j].Point3 ) {
						checkFishFlag[j*3+2] = true;
						countFishFlag[j*3+2]++;
						
						fishRarity[ j*15 + 10 + (int)p_FishParam[i].Rarity ]++;
					}
				}
			}
			
			// A point that has no fish of one particular rarity only gets a warning; a point with
			// no fish at all is reported as an error below.
			for( int i = 0; i < 5; i++ ) {
				for( int j = 0; j < (int)MapBase.FISHING_POINT.NUM; j++ ) {
					for( int k = 0; k < (int)FISH_RARITY.NUM; k++ ) {
						if(fishRarity[ i*15 + j*5 + k ] <= 0 ) {
							Debug.LogWarning("fishRarity Error!!!!  MAP_KIND " + (MAP_KIND)i + " FISHING_POINT " + (MapBase.FISHING_POINT)j + " FISH_RARITY " + (FISH_RARITY)k + " count " + fishRarity[ i*15 + j*5 + k ] );
						}
						else {
							Debug.Log("fishRarity  MAP_KIND " + (MAP_KIND)i + " FISHING_POINT " + (MapBase.FISHING_POINT)j + " FISH_RARITY " + (FISH_RARITY)k + " count " + fishRarity[ i*15 + j*5 + k ] );
						}
					}
				}
			}
				
			// Both this loop and the next report a map point that no fish lists; the second loop
			// also logs the count for every point.
			for( int i = 0; i < checkFishFlag.Length; i++ ) {
				if( checkFishFlag[i] == false ) {
					Debug.LogError("p_FishParam::checkFishFlag " + i );
				}
			}
			
			for( int i = 0; i < countFishFlag.Length; i++ ) {
				Debug.Log("p_FishParam::countFishFlag " + i+" "+countFishFlag[i] );
				if( countFishFlag[i] <= 0 ) {
					Debug.LogError("p_FishParam::countFishFlag " + i + " Non Fish Error!!!" );
				}
			}
			
			if( p_BoatParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_BoatParam");
			}
			for( int i = 0; i < p_BoatParam.Length; i++ ) {
				if( p_BoatParam[i].PrefabObject != null ||  p_BoatParam[i].PrefabRefCount > 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_BoatParam[ i ].UIObject " + i );
				}
			}
			
			// The equipment and boat tables are indexed by their KIND values elsewhere, so their
			// lengths must equal each KIND.NUM.
			if( p_RodParam.Length != (int)RodBase.KIND.NUM ) {
				Debug.LogError("Error p_RodParam.Length != RodBase.KIND.NUM" );
			}
			if( p_BoatParam.Length != (int)BoatBase.KIND.NUM ) {
				Debug.LogError("Error p_BoatParam.Length != BoatBase.KIND.NUM" );
			}
			if( p_LureParam.Length != (int)LureBase.KIND.NUM ) {
				Debug.LogError("Error p_LureParam.Length != LureBase.KIND.NUM" );
			}
			if( p_ReelParam.Length != (int)ReelBase.KIND.NUM ) {
				Debug.LogError("Error p_ReelParam.Length != ReelBase.KIND.NUM" );
			}
			
			
			bool[] checkQuestFlag = new bool[15];
			int[] countQuestFlag = new int[15];

			// One flag for each piece of each boat, at index kind * PIECE_MAX + piece, marking
			// pieces that some quest gives as a reward.
			bool[] boatPieceFlag = new bool[(int)BoatBase.KIND.NUM * BoatBase.PIECE_MAX];
			bool[] brinonoClothFlag = new bool[(int)Player.KIND.NUM];
		
			bool check = false;
			bool errorCQF = false;
			bool errorBPF = false;
			bool errorKCF = false;
			
			if( p_QuestParam.Length <= 0 ) {
				Debug.LogError("sParamManager::Start Check Error!! p_QuestParam");
			}
			if( p_QuestParam.Length != (int)QUEST_KIND.NUM ) {
				Debug.LogError("sParamManager::Start Check Error!! QUEST_KIND.NUM " + p_QuestParam.Length + " " +  (int)QUEST_KIND.NUM );
			}
			
			for( int i = 0; i < p_QuestParam.Length; i++ ) {
				// Name and Description must each hold exactly four entries, one per language slot.
				if( p_QuestParam[i].Name.Length != 4 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_QuestParam Name " + p_QuestParam[i].GetName() );
				}
				if( p_QuestParam[i].Description.Length != 4 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_QuestParam Description " + p_QuestParam[i].GetName() );
				}
				if( p_QuestParam[i].Name.Length != p_QuestParam[i].Description.Length ) {
					Debug.LogError("sParamManager::Start Check Error!! p_QuestParam " + p_QuestParam[i].GetName() );
				}
				if( p_QuestParam[i].Remuneration.CheckValidate() == false ) {
					Debug.LogError("sParamManager::Start Check Error!! p_QuestParam CheckValidate " + p_QuestParam[i].GetName() );
				}
				if( p_QuestParam[i].FishCount <= 0 ) {
					Debug.LogError("sParamManager::Start Check Error!! p_QuestParam FishCount " + p_QuestParam[i].GetName() );
				}
				// Reports a quest whose target fish is not found at any map point the quest
				// selects.
				if( CheckFish( p_QuestParam[i] ) == false ) {
					Debug.LogError("sParamManager::Start Check Error!! p_QuestParam NotFish!!!! " + p_QuestParam[i].GetName() );
				}
				// A size limit applies only when the quest names a fish and Size is positive, and
				// the size must fall within that fish's SizeMin to SizeMax.
				if( p_QuestParam[i].FishIndex != FISH_INDEX.NONE && p_QuestParam[i].Size > 0 ){
					if( p_QuestParam[i].Size < GetFishParam(p_QuestParam[i].FishIndex).SizeMin || p_QuestParam[i].Size > GetFishParam(p_QuestParam[i].FishIndex).SizeMax ) {
						Debug.LogError("sParamManager::Start Check Error!! p_QuestParam FishCount min " + GetFishParam(p_QuestParam[i].FishIndex).SizeMin + " max " + GetFishParam(p_QuestParam[i].FishIndex).SizeMax + " size " + p_QuestParam[i].Size +" "+ p_QuestParam[i].GetName() );
					}
				}
				if( p_QuestParam[i].Remuneration.BoatKind != BoatBase.KIND.NONE ) {
					// For example, boat kind 2, piece 1 marks index 2 * PIECE_MAX + 1.
					int af = (int)p_QuestParam[i].Remuneration.BoatKind * BoatBase.PIECE_MAX + (int)p_QuestParam[i].Remuneration.BoatPiece;
					boatPieceFlag[af] = true;
				}
				if( p_QuestParam[i].Remuneration.BrinonoCloth != Player.KIND.NONE ) {
					brinonoClothFlag[ (int)p_QuestParam[i].Remuneration.BrinonoCloth ] = true;
				}
				
				for( int j = 0; j < p_QuestParam[i].MapSelect.Length; j++ ) {
					if( p_QuestParam[i].MapSelect[j].Point1 ) {
						checkQuestFlag[j*3+0] = true;
						countQuestFlag[j*3+0]++;
					}
					if( p_QuestParam[i].MapSelect[j].Point2 ) {
						checkQuestFlag[j*3+1] = true;
						countQuestFlag[j*3+1]++;
					}
					if( p_QuestParam[i].MapSelect[j].Point3 ) {
						checkQuestFlag[j*3+2] = true;
						countQuestFlag[j*3+2]++;
					}
				}
			}
			
			// Unlike the fish check, the quest point check only fails when no map point at all has
			// a quest.
			for( int i = 0; i < checkQuestFlag.Length; i++ ) {
				if( checkQuestFlag[i] == true ) {
					check = true;
				}
			}
			if( check == false ) {
				Debug.LogError("p_QuestParam::checkQuestFlag ");
			}
			
			for( int i = 0; i < countQuestFlag.Length; i++ ) {
				Debug.Log("p_QuestParam::countQuestFlag " + i+" "+countQuestFlag[i] );
				// Here errorCQF becomes true as soon as any point has a quest, so true means the
				// check passed; only the all-zero case is logged.
				if( countQuestFlag[i] >= 1 ) {
					errorCQF = true;
				}
			}
			if( errorCQF == false ) {
				Debug.LogError("p_QuestParam::countQuestFlag  Non Fish Error!!!" );
			}
			
			// Entries 0 to 5 are exempt because i < 0 is never true; from index 6 on, each piece
			// that no quest rewards gives a warning, with the header warning printed once.
			for( int i = 0; i < boatPieceFlag.Length; i++ ) {
				if( i < 0 || i >= 6 ) {
					if( boatPieceFlag[i] == false ) {
						if( errorBPF == false ) {
							errorBPF = true;
							Debug.LogWarning("Boat Not Complete Error!! ");
						}
						Debug.LogWarning("boatPieceFlag Error!! " + i );
					}
				}
			}
			// Clothing kind 0 is exempt; every other kind must be the reward of some quest, and
			// the header error is printed once.
			for( int i = 0; i < brinonoClothFlag.Length; i++ ) {
				if( i != 0 ) {
					if( brinonoClothFlag[i] == false ) {
						if( errorKCF == false ) {
							errorKCF = true;
							Debug.LogError("brinonoClothFlag Not Complete Error!! ");
						}
						Debug.LogError("brinonoClothFlag Error!! " + i );
					}
				}
			}
		}
	}

	/// <summary>
	/// Rewrites only the current language's quest names in place, turning M1 through M6 into bare
	/// digits; for example, "Stage M2" becomes "Stage 2". A second call finds nothing left to
	/// replace.
	/// </summary>
	public void ReplaceQuestTitle() {
		foreach( QuestParam i in p_QuestParam ) {
			i.Name[Property.LanguageIndex] = i.Name[Property.LanguageIndex].Replace( "M1", "1" );
			i.Name[Property.LanguageIndex] = i.Name[Property.LanguageIndex].Replace( "M2", "2" );
			i.Name[Property.LanguageIndex] = i.Name[Property.LanguageIndex].Replace( "M3", "3" );
			i.Name[Property.LanguageIndex] = i.Name[Property.LanguageIndex].Replace( "M4", "4" );
			i.Name[Property.LanguageIndex] = i.Name[Property.LanguageIndex].Replace( "M5", "5" );
			i.Name[Property.LanguageIndex] = i.Name[Property.LanguageIndex].Replace( "M6", "6" );
		}
	}

	/// <summary>
	/// Returns true when the quest is null or its fish index has no entry, so these cases are never
	/// reported; otherwise it returns true as soon as one map point is selected by both the quest
	/// and the fish. The loop runs over the fish's MapSelect length and uses the same index into
	/// the quest's MapSelect.
	/// </summary>
	bool CheckFish( QuestParam quest ) {

		FishParam param = null;
		bool flag = false;

		if(quest == null) {
			return true;
		}

		param = GetFishParam( quest.FishIndex );
		if( param == null ) {
			return true;
		}

		for(int i = 0; i < param.MapSelect.Length; i++) {
			if( quest.MapSelect[i].Point1 == true ) {
				// The quest flag is already known to be true here, so this equality holds only
				// when the fish also selects this point.
				if( param.MapSelect[i].Point1 == quest.MapSelect[i].Point1 ) {
					flag = true;
					break;
				}
			}
			if( quest.MapSelect[i].Point2 == true ) {
				if( param.MapSelect[i].Point2 == quest.MapSelect[i].Point2 ) {
					flag = true;
					break;
				}
			}
			if( quest.MapSelect[i].Point3 == true ) {
				if( param.MapSelect[i].Point3 == quest.MapSelect[i].Point3 ) {
					flag = true;
					break;
				}
			}
		}
		return flag;
	}

	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	/// <summary>
	/// Out-of-range kinds return null; in range, the stored PrefabObject is returned, and it may
	/// still be null.
	/// </summary>
	public GameObject GetLureObject( int kind ) {
		if( kind < 0 || p_LureParam.Length <= kind ) {
			return null;
		}
		return p_LureParam[kind].PrefabObject;
	}
	public GameObject GetRodObject( int kind ) {
		if( kind < 0 || p_RodParam.Length <= kind ) {
			return null;
		}
		return p_RodParam[kind].PrefabObject;
	}
	public GameObject GetReelObject( int kind ) {
		if( kind < 0 || p_ReelParam.Length <= kind ) {
			return null;
		}
		return p_ReelParam[kind].PrefabObject;
	}
	/// <summary>
	/// Negative kinds are rejected by comparing the enum value itself with zero.
	/// </summary>
	public MapParam GetMapParam( MAP_KIND kind ) {
		if( kind < 0 || p_MapParam.Length <= (int)kind) {
			return null;
		}
		return p_MapParam[(int)kind];
	}
	public GameObject GetMapObject( int kind ) {
		if( kind < 0 || p_MapParam.Length <= kind ) {
			return null;
		}
		return p_MapParam[kind].PrefabObject;
	}
	/// <summary>
	/// Returns the map's bottom prefab, which is separate from the main map prefab returned by
	/// GetMapObject.
	/// </summary>
	public GameObject GetMapBottomObject( int kind ) {
		if( kind < 0 || p_MapParam.Length <= kind ) {
			return null;
		}
		return p_MapParam[kind].PrefabBottomObj;
	}
	public FishParam GetFishParam( FISH_INDEX index ) {
		if( index < 0 || p_FishParam.Length <= (int)index ) {
			return null;
		}
		return p_FishParam[(int)index];
	}

	public RodParam GetRodParam( int index ) {
		if( index < 0 || p_RodParam.Length <= index ) {
			return null;
		}
		return p_RodParam[index];
	}
	public ReelParam GetReelParam( int index ) {
		if( index < 0 || p_ReelParam.Length <= index ) {
			return null;
		}
		return p_ReelParam[index];
	}
	public LureParam GetLureParam( int index ) {
		if( index < 0 || p_LureParam.Length <= index ) {
			return null;
		}
		return p_LureParam[index];
	}
	/// <summary>
	/// Searches by ExtKind instead of by index, so the table's order does not matter; it returns
	/// the first match, or null if none.
	/// </summary>
	public MapExtParam GetMapExtParam( MAP_EXT_KIND kind ) {
		for( int i = 0; i < p_MapExtParam.Length; i++ ) {
			if( p_MapExtParam[i].ExtKind == kind ) {
				return p_MapExtParam[i];
			}
		}
		return null;
	}
	
	public BoatParam GetBoatParam( int index ) {
		if( index < 0 || p_BoatParam.Length <= index ) {
			return null;
		}
		return p_BoatParam[index];
	}
	
	public BrinonoClothesParam GetBrinonoClothesParam( int index ) {
		if( index < 0 || p_BrinonoClothesParam.Length <= index ) {
			return null;
		}
		return p_BrinonoClothesParam[index];
	}
	/// <summary>
	/// Bounded by Data.MaxLevel and not by the array length, so it depends on the table holding
	/// MaxLevel + 1 entries.
	/// </summary>
	public LevelParam GetLevelParam( int level ) {
		if( level < 0 || level > (int)Data.MaxLevel ) {
			return null;
		}
		return p_LevelParam[level];
	}
	/// <summary>
	/// Casts the quest kind to int before the bounds check, so values below zero or at or past the
	/// table length return null.
	/// </summary>
	public QuestParam GetQuestParam( QUEST_KIND quest ) {
		if( (int)quest < 0 || (int)quest >= p_QuestParam.Length ) {
			return null;
		}
		return p_QuestParam[(int)quest];
	}
	/// <summary>
	/// The count getters return each table's current length, which is the exclusive upper bound for
	/// the matching index getters.
	/// </summary>
	public int GetBrinonoClothNum() {
		return p_BrinonoClothesParam.Length;
	}
	public int GetRodNum() {
		return p_RodParam.Length;
	}
	public int GetLureNum() {
		return p_LureParam.Length;
	}
	public int GetReelNum() {
		return p_ReelParam.Length;
	}
	public int GetBoatNum() {
		return p_BoatParam.Length;
	}
	public int GetFishNum() {
		return p_FishParam.Length;
	}
	public int GetMapNum() {
		return p_MapParam.Length;
	}
	public int GetQuestNum() {
		return p_QuestParam.Length;
	}

	/// <summary>
	/// Returns the lure reward of quest entry 0 without a bounds check, so at least one quest must
	/// be set up.
	/// </summary>
	public LureBase.KIND getTutorialLure() {
		return p_QuestParam[0].Remuneration.LureKind;
	}
	
	/// <summary>
	/// Each static getter reads from the last-awoken instance and fails with a null reference if no
	/// instance has run Awake yet.
	/// </summary>
	public static double GetHungryMinutes() {
		return self.HungryMinutes;
	}
	public static double GetSpecialMinutes() {
		return self.SpecialMinutes;
	}
	
	public static float GetRodNonHitHeight() {
	    return self.RodNonHitHeight;
	}
	public static float GetFightTimeMax() {
		return self.FightTimeMax;
	}
	public static float GetCastAngleYMax() {
		return self.CastAngleYMax;
	}
	public static float GetFishEscapeDistance() {
		return self.FishEscapeDistance;
	}
	public static float GetFishArrivalMinDistance() {
		return self.FishArrivalMinDistance;
	}
	public static float GetCastMinDis() {
		return self.CastMinDis;
	}
	public static float GetCastMaxDis() {
		return self.CastMaxDis;
	}
	public static float GetCastShakePower() {
		return self.CastShakePower;
	}
	public static float GetEscapeSwipeWidth() {
		return self.EscapeSwipeWidth;
	}
	public static float GetFishingGetRange() {
		return self.FishingGetRange;
	}
	public static float GetRodYAngleMax() {
		return self.RodYAngleMax;
	}
	public static float GetFishPowerNormalize() {
		return self.FishPowerNormalize;
	}
	public static float GetFishActionMin() {
		return self.FishActionMin;
	}
	public static float GetFishActionMax() {
		return self.FishActionMax;
	}
	public static float GetFishEscapeSpeed() {
		return self.FishEscapeSpeed;
	}
	public static float GetFishSmallSize() {
		return self.FishSmallSize;
	}
	public static float GetFishMiddleSize() {
		return self.FishMiddleSize;
	}
	public static float GetFishBigSize() {
		return self.FishBigSize;
	}
	public static float GetFishScaleMax() {
		return self.FishScaleMax;
	}
	public static Vector2 GetTouchCompe() {
		return self.TouchCompe;
	}
	/// <summary>
	/// Returns black for map kinds outside 0 to NUM - 1 instead of indexing the color array.
	/// </summary>
	public static Color GetFishShadowColor( MAP_KIND kind ) {
		if( kind < 0 || kind >= MAP_KIND.NUM ) {
			return Color.black;
		}
		return self.FishShadowColor[(int)kind];
	}
}
