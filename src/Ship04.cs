/*
 * Boat model whose setup finds five child parts by fixed hierarchy paths. It puts them on the
 * NonReflection render layer and starts in fishing display mode. Each display mode first hides all
 * five renderers through SetVisible, then enables the parts that mode shows. The other methods
 * therefore depend on PartsInit having succeeded.
 */
using UnityEngine;

public class Ship04 : BoatBase
{
	private Transform m_SubFlagTrans	= null;
	private Transform m_RoomTrans		= null;
	private Transform m_BaseTrans		= null;
	private Transform m_FloorTrans		= null;
	private Transform m_FlagTrans		= null;

	//-------------------------------------------.
	// パーツ初期化
	//-------------------------------------------.
	public override bool PartsInit()
	{
		//パーツ取得
		m_SubFlagTrans = transform.FindChild("chr_null/ship_01/parts_group/parts_a");
		// Each lookup stops at the first missing part and returns false, leaving the later fields
		// null. A warning is logged only when Property.debugLog is set.
		if(m_SubFlagTrans == null)
		{
			if(Property.debugLog == true){ Debug.LogWarning(this+" m_SubFlagTrans Error!!"); }
			return false;
		}
		m_RoomTrans = transform.FindChild("chr_null/ship_01/parts_group/parts_b");
		if(m_RoomTrans == null){
			if(Property.debugLog == true){ Debug.LogWarning(this+" m_RoomTrans Error!!"); }
			return false;
		}
		m_BaseTrans = transform.FindChild("chr_null/ship_01/ship_base/ship_base 1");
		if(m_BaseTrans == null){
			if(Property.debugLog == true){ Debug.LogWarning(this+" m_BaseTrans Error!!"); }
			return false;
		}
		m_FloorTrans = transform.FindChild("chr_null/ship_01/ship_base/ashiba");
		if(m_FloorTrans == null){
			if(Property.debugLog == true){ Debug.LogWarning(this+" m_FloorTrans Error!!"); }
			return false;
		}
		m_FlagTrans = transform.FindChild("chr_null/ship_01/ship_base/flag");
		if(m_FlagTrans == null){
			if(Property.debugLog == true){ Debug.LogWarning(this+" m_FlagTrans Error!!"); }
			return false;
		}

		//描画レイヤ
		SetRenderLayer("NonReflection");

		// Called after the layer is set, so the boat starts with only its base and floor drawn.
		SetFishingMode();

		return true;
	}

	//-------------------------------------------.
	// 描画レイヤ設定
	//-------------------------------------------.
	public override void SetRenderLayer(string layer)
	{
		// The layer index is applied only to the five stored parts. Setting a GameObject's layer
		// does not change its children.
		int nLayer = LayerMask.NameToLayer(layer);
		m_SubFlagTrans.gameObject.layer	= nLayer;
		m_RoomTrans.gameObject.layer	= nLayer;
		m_BaseTrans.gameObject.layer	= nLayer;
		m_FloorTrans.gameObject.layer	= nLayer;
		m_FlagTrans.gameObject.layer	= nLayer;
	}
	
	//-------------------------------------------.
	// 表示非表示
	//-------------------------------------------.
	public override void SetVisible(bool visible)
	{
		// Each part's own renderer is switched. Every field must be set, so this requires a
		// successful PartsInit.
		m_SubFlagTrans.renderer.enabled	= visible;
		m_RoomTrans.renderer.enabled	= visible;
		m_BaseTrans.renderer.enabled	= visible;
		m_FloorTrans.renderer.enabled	= visible;
		m_FlagTrans.renderer.enabled	= visible;
	}


	//-------------------------------------------.
	// 通常釣りモード
	//-------------------------------------------.
	public override void SetNormalMode()
	{
		// Hiding all five and then enabling all five leaves every part visible. Big-catch mode
		// below ends the same way.
		SetVisible(false);

		m_SubFlagTrans.renderer.enabled	= true;
		m_RoomTrans.renderer.enabled	= true;
		m_BaseTrans.renderer.enabled	= true;
		m_FlagTrans.renderer.enabled	= true;

		m_FloorTrans.renderer.enabled	= true;
	}

	//-------------------------------------------.
	// 大物釣りモード
	//-------------------------------------------.
	public override void SetBigGetMode()
	{
		SetVisible(false);
		
		m_SubFlagTrans.renderer.enabled	= true;
		m_RoomTrans.renderer.enabled	= true;
		m_BaseTrans.renderer.enabled	= true;
		m_FlagTrans.renderer.enabled	= true;

		m_FloorTrans.renderer.enabled	= true;
	}

	//-------------------------------------------.
	// 釣り概念モード
	//-------------------------------------------.
	public override void SetFishingMode()
	{
		// Of the five parts, only the base and floor stay visible.
		SetVisible(false);
		
		m_BaseTrans.renderer.enabled	= true;
		m_FloorTrans.renderer.enabled	= true;
	}
}
