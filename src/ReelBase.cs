/*
 * Drives a reel model. Init looks up the reel's params by kind and finds the handle, the two mesh
 * renderers and a center locator under fixed child paths. Update runs SHOP or GAME mode each frame
 * unless paused. SetAnimHandle adds handle rotation, which the Exec methods apply to the handle
 * and then zero; in GAME, that amount also sets the pitch of a looped reel sound. UseApply wears
 * down durability stored in Data, and GetLotterySizeRarity draws a size rank from the reel's
 * weights.
 */
using UnityEngine;


/*
------------------------------------------------------------
	リールベース
------------------------------------------------------------
*/
public class ReelBase : MonoBehaviour {

	/// <summary>
	/// Values are passed as ints to GetReelParam, and DEFAULT is exempt from wear in UseApply.
	/// </summary>
	public enum KIND
	{
		NONE = -1,		// なし
		
		DEFAULT=0,		// デフォルト

		REEL_1,			// リール
		REEL_2,
		REEL_3,
		REEL_4,
		REEL_5,
		REEL_6,
		REEL_7,
		REEL_8,
		REEL_9,
			
		NUM
	}

	public enum STATE
	{
		READY = 0,		// 待機
		SHOP,			// ショップ中
		GAME,			// ゲーム中	
		NUM
	}

	/// <summary>
	/// Starts as READY, so Update does nothing until ReqGame or ReqShop is called.
	/// </summary>
	STATE					m_State;
	bool					m_Pause;
	KIND					m_Kind = KIND.NONE;
	ReelParam				m_Param;

	GameObject				m_HandleObject;		// ハンドルのオブジェ
	
	/// <summary>
	/// Sums positive SetAnimHandle amounts between frames; an Exec method zeroes it only when the
	/// handle object exists.
	/// </summary>
	float					m_HandleRodAngle;	// リールの回転
	float					m_PrevHandleRodAngle;	// リールの回転

	MeshRenderer			m_MeshRender00;		// リールメッシュレンダー
    MeshRenderer			m_MeshRender01;		// ハンドルメッシュレンダー

	Animation				m_Animation;		// アニメーション
	string					m_AnimString = string.Empty;
	
	/// <summary>
	/// 0 means no reel sound is playing.
	/// </summary>
	int						m_hReelSound;		// リール音

	
	GameObject				m_CenterLocator;
	
	/// <summary>
	/// 開始
	/// </summary>
	public void Init( KIND kind  )
	{
		sParamManager pManager = Main.GetParamManager();
		Transform t;
		
		m_Animation = animation;

		m_Kind = kind;
		m_Param = pManager.GetReelParam( (int)kind );
		
		// ハンドル
		t = transform.FindChild("reel_attach/reel_loc/reell_Rot");
		if( t!=null ){
			m_HandleObject = t.gameObject;
		}
		// The errors are logged only when Property.debugLog is on, and a missing child leaves its
		// field null.
		if( Property.debugLog )
		if( m_HandleObject==null ){
			Debug.LogError("ReelBase::m_HandleObject Error");	
		}
		
		// リールシャフト
		t = transform.FindChild( "reel_attach/reel_loc/reel_root" );
		if( t!=null ){
			m_MeshRender00 = t.gameObject.GetComponent <MeshRenderer>();
		}
		if( Property.debugLog )
		if( m_MeshRender00==null ){
			Debug.LogError("ReelBase::m_MeshRender00 Error");	
		}
		
		// ハンドル
		t = transform.FindChild("reel_attach/reel_loc/reell_Rot/handle");
		if(t!=null){
			m_MeshRender01 = t.gameObject.GetComponent<MeshRenderer>();
		}
		if( Property.debugLog )
		if( m_MeshRender01==null ){
			Debug.LogError("ReelBase::m_MeshRender01 Error");	
		}
		
		// 釣った魚をセットする
		t = transform.FindChild("reel_attach/reel_loc/reel_center");
		if(t!=null){
			m_CenterLocator = t.gameObject;
		}
		
		// レイヤー設定
		if( m_MeshRender00 != null )
			m_MeshRender00.gameObject.layer = LayerMask.NameToLayer("NonReflection");	// リフレクション対象から外す
		
		if( m_MeshRender01 != null )
			m_MeshRender01.gameObject.layer = LayerMask.NameToLayer("NonReflection");	// リフレクション対象から外す
	
	}
	
	/// <summary>
	/// リールの種類取得
	/// </summary>
	public KIND GetKind()
	{
		return m_Kind;		
	}
	
	/// <summary>
	/// パラメータ取得
	/// </summary>
	public ReelParam GetParam()
	{
		return m_Param;
	}

	/// <summary>
	/// 更新
	/// </summary>
	void Update()
	{
		if( m_Pause == true )		// ポーズなら
			return;
		
		switch( m_State )
		{
			case STATE.READY:		// 待機
			break;
			
			case STATE.GAME:		// ゲーム中
				ExecGame();
			break;
			
			case STATE.SHOP:		// ショップ中
				ExecShop();
			break;
		}
	}
	
	/// <summary>
	/// ショップ中
	/// </summary>
	void ExecShop()
	{
		Vector3 m_EulerRod = Vector3.zero;
		Quaternion rotationRod = Quaternion.identity;
		
		// Scaled by 1000 into degrees about local X: an amount of 0.01 turns the handle 10
		// degrees.
		m_EulerRod.Set( m_HandleRodAngle * 1000.0f, 0.0f, 0.0f );
		rotationRod = Quaternion.Euler( m_EulerRod );

		if( m_HandleObject!=null ){
			m_HandleObject.transform.localRotation = m_HandleObject.transform.localRotation * rotationRod;
			m_HandleRodAngle = 0;			
		}
		
		// Adds 0.01 each frame, so in the shop the handle keeps spinning 10 degrees per frame.
		SetAnimHandle(0.01f);		// ハンドルの移動設定
	}
	
	/// <summary>
	/// ゲーム中
	/// </summary>
	void ExecGame()
	{
		
		Vector3 m_EulerRod = Vector3.zero;
		Quaternion rotationRod = Quaternion.identity;
		
		float	soundPitch =  0;	// リールの音の再生速度
		
		m_EulerRod.Set( m_HandleRodAngle * 1000.0f, 0.0f, 0.0f );
		rotationRod = Quaternion.Euler( m_EulerRod );

		// リール音を再生
		if( m_HandleRodAngle > 0.001f )
		{
			soundPitch = 0.5f;
			// Pitch rises with the turn amount: 0.005 gives 0.5 + 0.35 = 0.85, and 0.01 or more
			// gives 1.2, capped just below. Turns of 0.001 (1 degree) or less count as stopped.
			soundPitch += m_HandleRodAngle / 0.01f * 0.7f;

			if( soundPitch > 1.2f )
				soundPitch = 1.2f;
			
			if( m_hReelSound == 0 )	// ハンドルが回っていなけば
			{
				// Looped playback. If the returned handle is 0, the next turning frame tries
				// again.
				m_hReelSound = SoundManager.PlaySE("SE_005", -1.0f, 0.0f, true );
			}
			
			if( m_hReelSound != 0 )
			{
				SoundManager.SetPitch( m_hReelSound, soundPitch);
			}
			
		}
		else	// リールが回っていなかったら
		if( m_hReelSound != 0 )	// ハンドルが回っていたら
		{	
			// ループ再生をオフにしてフェードアウトさせる
			SoundManager.StopSE( m_hReelSound, 0.0f );
			// Cleared so the next turn starts a new loop.
			m_hReelSound = 0;
		}
		m_PrevHandleRodAngle = 0;
		
		if( m_HandleObject!=null ){
			m_HandleObject.transform.localRotation = m_HandleObject.transform.localRotation * rotationRod;
			m_HandleRodAngle = 0;			
		}
	}

	/// <summary>
	/// ポーズ設定
	/// </summary>
	public void SetPause( bool pause )
	{
		m_Pause = pause;
		
		if( m_Pause == true )
		{
			// Speed 0 freezes the stored clip and 1 resumes it; nothing happens when no clip name
			// is stored.
			if( m_AnimString != string.Empty )
				m_Animation[m_AnimString].speed = 0.0f;
		}
		else
		{
			if( m_AnimString != string.Empty )
				m_Animation[m_AnimString].speed = 1.0f;
		}
		
		if( m_hReelSound != 0 )
		{
			SoundManager.PauseSE( m_hReelSound, pause );	// 音を止める
		}
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	public void SetVisible( bool visible )
	{
		if( m_MeshRender00!=null )
		{
			m_MeshRender00.enabled = visible;
		}
		if( m_MeshRender01!=null )
		{
			m_MeshRender01.enabled = visible;
		}
	}
	
	/// <summary>
	/// 色設定
	/// </summary>
	public void SetAlpha( float alpha )
	{
		Color color0 = new Color( 0,0,0,0 );
        Color color1 = new Color( 0,0,0,0 );
		
		Color orgcolor = Color.white;
		// m_MeshRender00 is used without a null check, so Init must have found reel_root; every
		// material gets the new alpha while keeping its RGB.
		for(int n=0;n<m_MeshRender00.materials.Length;++n){
		orgcolor = m_MeshRender00.materials[n].color;
        color0 = orgcolor;
        color0.a = alpha;
		m_MeshRender00.materials[n].color = color0;}
		if( m_MeshRender01!=null ){
		orgcolor = m_MeshRender01.material.color;
        color1 = orgcolor;
        color1.a = alpha;
        m_MeshRender01.material.color = color1;}
	}
	
	/// <summary>
	///  リングのアニメ設定
	/// </summary>
	public void SetAnimHandle( float rot )
	{
		// リールの回転
		if( rot > 0 ){
			// Negative amounts do not turn the handle, but their size still counts toward
			// m_PrevHandleRodAngle.
			m_HandleRodAngle += rot;
		}
		
		m_PrevHandleRodAngle += Mathf.Abs( rot );
		if(m_PrevHandleRodAngle >= 360){
			m_PrevHandleRodAngle = 0;
		}
	}
	
	/// <summary>
	///  ゲーム中にする
	/// </summary>
	public bool ReqGame( )
	{
		m_State = STATE.GAME;
		return true;
	}
	
	/// <summary>
	///  ショップにする
	/// </summary>
	public bool ReqShop( )
	{
		// ExecShop never stops the looped sound that ExecGame started, so it is stopped here.
		if( m_hReelSound != 0 )
		{
			SoundManager.StopSE( m_hReelSound, 0.0f );
			m_hReelSound = 0;
		}
		m_State = STATE.SHOP;
		return true;
	}

	/// <summary>
	/// リールの耐久度を使用
	/// </summary>
	/// <returns>耐久度が無くなったらtrue　それ以外はfalse</returns>
	public bool UseApply( int damege = -1)
	{
		int		hp = 0;			// リールの耐久力
		
		// The default reel never wears out and never reports breaking.
		if(m_Kind == KIND.DEFAULT)		// デフォルトのリールなら
			return false;
		
		// 耐久力を減らす
		Data.AddEquipReelHP( m_Kind, damege );
		// Adds damege, so the default of -1 takes one point of durability off.
		hp = Data.GetEquipReelHP( m_Kind );
		
		// 耐久力がなくなったら
		if(hp <= 0)
		{
			// 壊れたので所持を減らす
			Data.AddEquipReelCount(m_Kind, -1);
			
			// 次が有ったらHPを戻す
			if(Data.GetEquipReelCount(m_Kind) > 0)
			{
				// When spare reels of this kind remain, durability is refilled from the params for
				// the next one; the method returns true either way, because a reel broke.
				Data.SetEquipReelHP( m_Kind, m_Param.HitPoint );
			}
			
			return true;
		}
		
		return false;
	}
	

	/// <summary>
	/// サイズランク抽選
	/// </summary>
	public static FISH_SIZE_RARITY GetLotterySizeRarity( KIND kind )
	{
		sParamManager pManager = null;
		ReelParam rParam = null;
		
		int dice = 0;		// 出目
		
		pManager = Main.GetParamManager();
		if( pManager == null )		// マネージャーがなかったら
			return FISH_SIZE_RARITY.E;
		
		rParam = pManager.GetReelParam( (int)kind );
		if( rParam == null )		// パラメータがなかったら
			return FISH_SIZE_RARITY.E;
		
		// The drawn index is cast straight to FISH_SIZE_RARITY, and a missing manager or param
		// gives E.
		dice = Common.Dice( rParam.SizeRarityPer, 5);
		
		if( Property.debugLog )
		{
			for( int n = 0 ; n < rParam.SizeRarityPer.Length ; n++ )
			{
				Debug.Log( "reel.SizeRarityPer " + rParam.GetName() + " " + (FISH_SIZE_RARITY)n + " " + rParam.SizeRarityPer[n] );
			}
			Debug.Log( "reel Choice " + (FISH_SIZE_RARITY)dice );
		}
		
		return (FISH_SIZE_RARITY)dice;
	}
}
