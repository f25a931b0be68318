/*
 * Static helpers that run the single quest in progress, which is stored in Data: they start it
 * after a level check against map points, count catches that meet its conditions, report time
 * left, decide success or failure, and grant and describe its reward. Quest settings come from the
 * param manager by quest kind, and most methods return false or null when the manager, the active
 * quest or its settings are missing. SetPlaying stores the kind, a start time and a zero count,
 * which FishApply, GetChallengeTime and the check methods read back. A static flag marks that a
 * catch was counted.
 */
using UnityEngine;

public class QuestUtil {

	/// <summary>
	/// Set to true only by FishApply when a catch counts, and cleared only by resetQuestUpdateFlag,
	/// so a reader checks it with getQuestUpdateFlag and then resets it.
	/// </summary>
	private static bool isUpdateQuest=false;
	public static bool getQuestUpdateFlag(){
		return isUpdateQuest;
	}
	
	public static void resetQuestUpdateFlag(){
		isUpdateQuest = false;
	}

	/// <summary>
	/// 報酬文字列を得る（Quest）
	/// </summary>
	public static string QuestRemunerationString(RemunerationParam rParam){
		
		// Stays empty when the kind matches no branch or when the item lookup returns null.
		string s = string.Empty;
		
		sParamManager pManager = Main.GetParamManager();	// ParamManager
		
		if(rParam.Kind == QUEST_REMUNERATION.LURE){	// ルアー
			LureParam p = pManager.GetLureParam( (int)rParam.LureKind);
			if( p!=null ){
				s = p.GetName();
			}
		}
		else if(rParam.Kind == QUEST_REMUNERATION.REEL){	// リール
			ReelParam p = pManager.GetReelParam( (int)rParam.ReelKind );
			if( p!=null){
				s = p.GetName();
			}
		}
		else if(rParam.Kind == QUEST_REMUNERATION.ROD){	// ロッド
			RodParam p = pManager.GetRodParam( (int)rParam.RodKind );
			if( p!=null ){
				s = p.GetName();
			}
		}
		else if(rParam.Kind == QUEST_REMUNERATION.BRINONO_CLOTH){	// くまぱの服
			BrinonoClothesParam p = pManager.GetBrinonoClothesParam( (int)rParam.BrinonoCloth );
			if( p!=null ){
				s = p.GetName();
			}
		}
		else if(rParam.Kind == QUEST_REMUNERATION.DRINK){	// ドリンク
			int n = rParam.DrinkCount;
			// The drink name, the count and the piece text are joined with no separator; for
			// example, DrinkCount 3 gives the name text, then "3", then the piece text.
			s = GameString.GetString("SHOPDRINKNAME_TEXT")+ n + GameString.GetString("UIQUEST_PIACE_TEXT");
		}
		else if(rParam.Kind == QUEST_REMUNERATION.POINT){	// ポイント
			int n = rParam.Point;
			s = n + GameString.GetString("UIQUEST_POINT_TEXT");
		}
		else if(rParam.Kind == QUEST_REMUNERATION.EXP){	// 経験値
			int n = rParam.Exp;
			// For EXP the label comes before the number, while POINT puts the number before its
			// text.
			s =GameString.GetString("FISHGUIDESPECEX") + n;
		}
		else if(rParam.Kind == QUEST_REMUNERATION.SHIP_PARTS){// 船パーツ
			BoatParam p = pManager.GetBoatParam( (int)rParam.BoatKind );
			if(p!=null){
				// BOAT_PIACES_TEXT is used as a format string, and the boat name fills its {0}.
				s = string.Format(GameString.GetString("BOAT_PIACES_TEXT"),p.GetName());
			}
		}
		       
		return s;
	}
	
	/// <summary>
	/// クエストプレイを開始する
	/// </summary>
	public static bool SetPlaying( QUEST_KIND kind, int level ){
		
		// 挑戦できるかチェック
		if(! CheckChallengeReady( kind, level ))
			return false;
		
		// 挑戦を開始
		Data.SetQuestPlaying( kind );       // 挑戦中のクエスト
		// GetChallengeTime measures elapsed time from this local-clock stamp.
		Data.SetQuestTime( System.DateTime.Now );         // 挑戦開始時間
		Data.SetQuestFishCount( 0 );        // 釣った数
		
		return true;
	}
	
	/// <summary>
	/// 挑戦中のクエストを取得
	/// </summary>
	/// <returns>なければnullが帰る</returns>
	public static QuestParam GetPlayQuest(){
		
		QuestParam qParam = null;
		
		sParamManager pManager = null;
		
		QUEST_KIND kind = QUEST_KIND.NONE;
		
		pManager = Main.GetParamManager();
		if( pManager == null )		// マネージャーがなければ
			return null;
		
		kind = Data.GetQuestPlaying();
		if( kind == QUEST_KIND.NONE )
			return null;
		
		qParam = pManager.GetQuestParam(kind);	// パラメータを取得
		if( qParam == null )			// パラメータがなければ
			return null;
		
		return qParam;
	}
	
	/// <summary>
	/// 挑戦に成功
	/// </summary>
	public static void SuccessChallenge( QUEST_KIND kind ){
		// Raises the clear count for the given kind. CheckChallengeReady reads this count to block
		// repeating a non-loop quest. ClearChallenge then resets the active quest but leaves this
		// count alone.
		Data.AddQuestClearCount( kind, 1 );		// チャレンジ成功回数を増やす
		ClearChallenge();			// 挑戦情報をクリアする
	}
	
	/// <summary>
	/// 挑戦情報をクリアする
	/// </summary>
	public static void ClearChallenge(){
		// With NONE stored, FishApply, GetChallengeTime, CheckChallengeSuccess and
		// CheckChallengeFailed all return false.
		Data.SetQuestPlaying( QUEST_KIND.NONE );      // 挑戦中のクエスト
		Data.SetQuestTime(System.DateTime.Now );        // 挑戦開始時間
		Data.SetQuestFishCount( 0 );        // 釣った数
	}	
	 
	/// <returns>時間制限なし:false</returns>
	public static bool GetChallengeTime(ref int time ){
	
		QUEST_KIND	kind = QUEST_KIND.NONE;	
		sParamManager pManager = null;
		QuestParam	qp = null;
		
		// A value of -1 stands for no limit and is what the caller gets on every false return.
		time = -1;	// 時間を無制限にしておく
		
		//- 挑戦中のクエストを取得	
		kind = Data.GetQuestPlaying();
		
		pManager = Main.GetParamManager();
		if( pManager==null )
			return false;
		
		if(kind == QUEST_KIND.NONE)
			return false;
		
		qp = pManager.GetQuestParam( kind );
		if( qp == null )
			return false;
	
		// A limit of zero or less marks an untimed quest.
		if(qp.TimeLimitSec <= 0)
			return false;
		
		//- チャレンジ開始時間を取得
		System.DateTime start = Data.GetQuestTime();
		
		//- 挑戦開始からどのくらい時間たったか
		System.TimeSpan delta = System.DateTime.Now - start;
		
		//- 時間
		time = (qp.TimeLimitSec * 1000) - (int)delta.TotalMilliseconds;
		
		//-- 時間を0~MaxSecの間で制限する
		if(time < 0)
			time = 0;
		
		// The result is in milliseconds. With TimeLimitSec 60 and 15.5 s elapsed, it is 60000 -
		// 15500 = 44500; after 70 s, -10000 is clamped to 0. The upper clamp applies only if now
		// is earlier than the stored start, which makes delta negative.
		if(time > qp.TimeLimitSec*1000 )
			time = qp.TimeLimitSec*1000;
		
		return true;
	}
	
	/// <summary>
	/// 魚が釣れた時の処理
	/// </summary>
	public static bool FishApply( FISH_INDEX index, float size, FISH_RARITY rarity, MAP_KIND mapKind, MapBase.FISHING_POINT mapPoint ){
		
		QUEST_KIND	kind = QUEST_KIND.NONE;
		
		sParamManager	pManager = null;
		QuestParam	qp = null;	// クエストのパラメータ
		FishParam	fp = null;	// 釣った魚のパラメータ
		
		// bMapSelect becomes true once any point on a scanned map is enabled, and bMapMatch only
		// when the catch's map and point equal an enabled one; if no point is enabled, any
		// location counts.
		bool	bMapMatch = false;	// たまたまあっていたか
		bool	bMapSelect = false;	// マップが指定されているか
		
		//- 挑戦中のクエストを取得	
		kind = Data.GetQuestPlaying();
		if(kind == QUEST_KIND.NONE)
			return false;
		
		//- パラムマネージャーを取得
		pManager = Main.GetParamManager();
		if( pManager == null )
			return false;
		
		//- 釣った魚のパラメータを取得
		fp = pManager.GetFishParam(index);
		// Unknown fish are rejected here, and non-fish kinds are rejected just below.
		if( fp == null )
			return false;
		// 魚類以外を釣っても処理をしない(特別な魚は魚類？)
		if( fp.Kind != FISH_KIND.FISH )
			return false; 
		
		//- クエストのパラメータを取得
		qp = pManager.GetQuestParam( kind );
		if( qp == null )
			return false;
		
		
		//- 対象の魚なら加算
		if( qp.FishIndex != FISH_INDEX.NONE ){			// 不特定じゃなかったら
			// A quest FishIndex of NONE accepts any species.
			if( qp.FishIndex != index ){		// 魚が指定のものじゃなかったら
				// 処理しない
				return false;
			}
		}
	
		//- 狙ったサイズよりも大してったら
		if( qp.Size > size ){
			// The catch must be at least the required size: with Size 30, a 29.5 catch is rejected
			// and 30 counts.
			return false;	// 処理はしない
		}
		
		//- 希少性が狙った魚よりも良いなら
		if( qp.Rarity != FISH_RARITY.NONE ){		// 不問じゃなかったら
			// FISH_RARITY runs from A (rarest) to E, so a smaller value is rarer; the catch must be
			// at least the required rarity.
			if( qp.Rarity < rarity){		// 希少性のチェック
				// 処理しない
				return false;
			}
		}
			
		//- 狙った場所なら
		for( int mNum = 0; mNum<5 ; ++mNum ){
			
			// mapKind is compared by its integer value to the index 0–4, so MapSelect needs at
			// least five entries indexed by MAP_KIND value.
			int map = mNum;	// マップをスキャン
			
			// ポイント1
			if( qp.MapSelect[mNum].Point1 ){		// ポイントが指定されていたら
				bMapSelect = true;
				if( (int)mapKind == map && mapPoint == MapBase.FISHING_POINT.LEVEL1 ){
					bMapMatch = true;
					break;
				}
			}
			
			// ポイント2
			if( qp.MapSelect[mNum].Point2 ){		// ポイントが指定されていたら
				bMapSelect = true;
				if( (int)mapKind == map && mapPoint == MapBase.FISHING_POINT.LEVEL2 ){
					bMapMatch = true;
					break;
				}
			}
			
			// ポイント3
			if( qp.MapSelect[mNum].Point3 ){		// ポイントが指定されていたら
				bMapSelect = true;
				if( (int)mapKind == map && mapPoint == MapBase.FISHING_POINT.LEVEL3 ){
					bMapMatch = true;
					break;
				}
			}
		}
	
		// マップ指定があってポイントIDが正しくなかったら処理しない
		if( bMapSelect == true && bMapMatch == false ){
			// For example, if only map 1 point 2 is enabled, a catch at map 1 point 1 leaves
			// select true and match false, so it is rejected.
			return false;
		}
	
		//- 釣ったら現在の状況を更新してしまう
		Data.AddQuestFishCount(1);
		
		//- クエスト更新フラグをオン
		isUpdateQuest = true;
		
		// The count and the update flag change only on this path.
		return true;
	}
	
	/// <summary>
	/// チャレンジ成功かチェック
	/// </summary>
	/// <returns>成功ならtrue</returns>
	public static bool CheckChallengeSuccess(){
		
		QUEST_KIND	kind = QUEST_KIND.NONE;
		
		sParamManager pManager = null;
		
		
		pManager = Main.GetParamManager();
		if( pManager == null ){
			return false;
		}
		
		kind = Data.GetQuestPlaying();
		if( kind == QUEST_KIND.NONE ){
			return false;
		}
		QuestParam param = pManager.GetQuestParam(kind);	
		if( param == null ){
			return false;
		}
		
		// Time is not checked here. With FishCount 5, five catches succeed and four do not.
		if(param.FishCount > Data.GetQuestFishCount()){	// 釣った魚が規定以下なら
			return false;	// 失敗
		}
		
		return true;
	}
	
	/// <summary>
	/// 挑戦失敗かチェック
	/// </summary>
	/// <returns>失敗したらtrue</returns>
	public static bool CheckChallengeFailed(){
		
		//- 挑戦中のクエストを取得
		QUEST_KIND kind;
		
		sParamManager pManager = null;
		int	time = 0;
	
		bool	bFailed = false;
		
		time = 0;
		kind = Data.GetQuestPlaying();
		
		pManager = Main.GetParamManager();
		if( pManager == null )
			return false;
		
		if(kind == QUEST_KIND.NONE)
			return false;
		
		// An untimed quest, or one with no active quest, never fails here.
		if( GetChallengeTime( ref time ) == false ){
			return false;
		}
		
		// After clamping, 0 means the elapsed time has reached or passed the limit.
		if(time <= 0){	// チャレンジ失敗 
			bFailed = true;
		}
		
		return bFailed;
	}
	
	/// <summary>
	/// 挑戦できるかチェック
	/// </summary>
	public static bool CheckChallengeReady( QUEST_KIND kind, int level){
		
		sParamManager pManager = null;
		QuestParam qp = null;
		MapParam mp = null;
		
		bool ready = false;
		
		pManager = Main.GetParamManager();
		if( pManager == null )
			return false;
		
		qp = pManager.GetQuestParam(kind);
		if( qp == null )
			return false;
		
		// A quest already cleared once can be retried only if Loop is set.
		if( Data.GetQuestClearCount(kind) > 0 && qp.Loop == false)	// 成功回数があってクエスト繰り返しないならば
			return false;
		
		// Ready if any loaded, unlocked map has an enabled point whose required level is at most
		// level; points 1–3 use mp.Level[0]–[2]. For example, Point2 enabled with Level[1] 8
		// allows level 8 or higher.
		for( int mNum = 0 ; mNum<5 ; ++mNum ){
			
			mp = pManager.GetMapParam( (MAP_KIND)mNum );
			if( mp == null )
				continue;
		
			if(Data.GetUnlockMap((MAP_KIND)mNum) == false)
				continue;
			
			// Map index 4 also requires its LEVEL1 fishing point to be unlocked.
			if(mNum == 4 && Data.GetUnlockFishingPoint((MAP_KIND)mNum, MapBase.FISHING_POINT.LEVEL1 )==false )
				continue;
			
			//- ポイント1の判定
			if( qp.MapSelect[mNum].Point1 && mp.Level[0] <= level)
			{
				ready = true;
				break;
			}
			
			//- ポイント2の判定
			if( qp.MapSelect[mNum].Point2 && mp.Level[1] <= level)
			{
				ready = true;
				break;
			}
			
			//- ポイント3の判定
			if( qp.MapSelect[mNum].Point3 && mp.Level[2] <= level)
			{
				ready = true;
				break;
			}
		}
		
		return ready;
	}
	
	/// <summary>
	/// 報酬を付ける
	/// </summary>
	public static bool ApplyRemuneration( QUEST_KIND kind ){
		
		sParamManager pManager = null;
		QuestParam qParam = null;
		RemunerationParam rParam = null;	// クエスト報酬
		
		pManager = Main.GetParamManager();
		if( pManager == null )
			return false;
			
		qParam = pManager.GetQuestParam(kind);
		if( qParam == null )
			return false;
		
		// Rod, lure and reel rewards add one item, while drink, point and exp add the stored
		// amount; a kind with no branch returns false.
		rParam = qParam.Remuneration;
		if( rParam == null )
			return false;
		
		// ロッド
		if(rParam.Kind == QUEST_REMUNERATION.ROD)
		{
			Data.AddEquipRodCount( rParam.RodKind, 1);
			return true;
		}
		// ルアー
		else if(rParam.Kind == QUEST_REMUNERATION.LURE)
		{
			Data.AddEquipLureCount( rParam.LureKind, 1);
			return true;
		}
		// リール
		else if(rParam.Kind == QUEST_REMUNERATION.REEL)
		{
			Data.AddEquipReelCount(rParam.ReelKind, 1);
			return true;
		}
		// ドリンク
		else if(rParam.Kind == QUEST_REMUNERATION.DRINK)
		{
			Data.AddDrinkCount(rParam.DrinkCount);
			return true;
		}
		// 船パーツ
		else if(rParam.Kind == QUEST_REMUNERATION.SHIP_PARTS)
		{
			// Sets the given boat piece to 1 rather than adding to it.
			Data.SetEquipShipPiece( rParam.BoatKind, rParam.BoatPiece, 1 );
			return true;
		}
		// ポイント
		else if(rParam.Kind == QUEST_REMUNERATION.POINT)
		{
			Data.AddPoint( rParam.Point );
			return true;
		}
		// 経験値
		else if(rParam.Kind == QUEST_REMUNERATION.EXP)
		{
			Data.AddExp( rParam.Exp );
			return true;
		}
		// くまぱの服
		else if(rParam.Kind == QUEST_REMUNERATION.BRINONO_CLOTH)
		{
			// Enables the cloth by setting it to 1.
			Data.SetEquipClothEnable( rParam.BrinonoCloth, 1 );
			return true;
		}
		
		return false;
	}

}
