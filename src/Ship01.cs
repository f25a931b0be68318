/*
 * Looks up six mesh parts under chr_null/ship01, moves them onto the NonReflection layer and
 * starts in fishing mode; the mode overrides then choose which parts render. The part fields are
 * filled when BoatBase.Init calls PartsInit. The other overrides use every field, so they need
 * that lookup to have found all six parts.
 */
using UnityEngine;
using ex2D;

/// <summary>
/// フェリー
/// </summary>
public class Ship01 : BoatBase
{
	private Transform m_BowTrans = null;		// 船の頭先
	private Transform m_RailSideTrans = null;	// 船のサイドの柵
	private Transform m_BaseTrans = null;		// 船の土台
	private Transform m_FloatTrans = null;		// 浮き輪
	private Transform m_FloorTrans = null;		// アシバ
	private Transform m_FlagTrans = null;		// 旗

	public override bool PartsInit()
	{
		// Lookups stop at the first missing part and return false, leaving that field and the
		// later ones null; the layer and mode are set only after all six are found.
		m_BowTrans = transform.FindChild( "chr_null/ship01/parts_group/parts_a" );
		if( m_BowTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_BowTrans Error!!" );
			}
			return false;
		}
		m_RailSideTrans = transform.FindChild( "chr_null/ship01/parts_group/parts_b" );
		if( m_RailSideTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_RailSideTrans Error!!" );
			}
			return false;
		}
		m_BaseTrans = transform.FindChild( "chr_null/ship01/ship_base/ship_base 1" );
		if( m_BaseTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_BaseTrans Error!!" );
			}
			return false;
		}
		m_FloatTrans = transform.FindChild( "chr_null/ship01/ship_base/ukiwa" );
		if( m_FloatTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_FloatTrans Error!!" );
			}
			return false;
		}
		m_FloorTrans = transform.FindChild( "chr_null/ship01/ship_base/ashiba" );
		if( m_FloorTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_FloorTrans Error!!" );
			}
			return false;
		}
		m_FlagTrans = transform.FindChild( "chr_null/ship01/ship_base/flag" );
		if( m_FlagTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_FlagTrans Error!!" );
			}
			return false;
		}
		
		SetRenderLayer( "NonReflection" );

		SetFishingMode();
		return true;
	}

	public override void SetRenderLayer( string layer )
	{
		// NameToLayer gives -1 when no layer has that name; all six parts get the same value.
		int l = LayerMask.NameToLayer( layer );
		m_RailSideTrans.gameObject.layer = l;
		m_FloatTrans.gameObject.layer = l;
		m_BaseTrans.gameObject.layer = l;
		m_BowTrans.gameObject.layer = l;
		m_FloorTrans.gameObject.layer = l;
		m_FlagTrans.gameObject.layer = l;
	}

	public override void SetVisible( bool visible )
	{
		// Toggles only each part's own Renderer, not those of any child objects.
		m_BowTrans.renderer.enabled = visible;
		m_RailSideTrans.renderer.enabled = visible;
		m_BaseTrans.renderer.enabled = visible;
		m_FloatTrans.renderer.enabled = visible;
		m_FloorTrans.renderer.enabled = visible;
		m_FlagTrans.renderer.enabled = visible;
	}

	public override void SetNormalMode()
	{
		// Each mode first hides all six parts and then enables a subset; normal and big get both
		// show bow, base, floor and flag, so the two modes look the same.
		SetVisible( false );
		m_BowTrans.renderer.enabled = true;
		m_BaseTrans.renderer.enabled = true;
		m_FloorTrans.renderer.enabled = true;
		m_FlagTrans.renderer.enabled = true;
	}
	
	public override void SetBigGetMode()
	{
		SetVisible( false );
		m_BowTrans.renderer.enabled = true;
		m_BaseTrans.renderer.enabled = true;
		m_FloorTrans.renderer.enabled = true;
		m_FlagTrans.renderer.enabled = true;
	}

	public override void SetFishingMode()
	{
		// Fishing mode shows the float part in place of the flag; the side rail stays hidden in
		// all three modes, though PartsInit still requires it.
		SetVisible( false );
		m_BowTrans.renderer.enabled = true;
		m_BaseTrans.renderer.enabled = true;
		m_FloatTrans.renderer.enabled = true;
		m_FloorTrans.renderer.enabled = true;
	}
}
