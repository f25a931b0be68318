/*
 * Looks up seven mesh parts under chr_null/ship_01, moves them onto the NonReflection layer and
 * starts in fishing mode; the mode overrides then choose which parts render. It matches Ship02
 * except that the head part is parts_d and base, floor and flag sit under an extra ship level. The
 * other overrides use all seven fields, so they need PartsInit, run from BoatBase.Init, to have
 * found every part.
 */
using UnityEngine;
using ex2D;

/// <summary>
/// 豪華客船
/// </summary>
public class Ship03 : BoatBase
{
	private Transform m_BowTrans = null;		// 船の頭先
	private Transform m_RailSideTrans = null;	// 船のサイドの柵
	private Transform m_RoomTrans = null;		// キャビン
	private Transform m_HeadTrans = null;		// キャビン上
	private Transform m_BaseTrans = null;		// 船の土台
	private Transform m_FloorTrans = null;		// アシバ
	private Transform m_FlagTrans = null;		// 旗

	public override bool PartsInit()
	{
		// Lookups run in order and return false at the first missing part, leaving that field and
		// the later ones null; layer and mode are set only after all seven are found.
		m_BowTrans = transform.FindChild( "chr_null/ship_01/parts_group/parts_a" );
		if( m_BowTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_BowTrans Error!!" );
			}
			return false;
		}
		m_RailSideTrans = transform.FindChild( "chr_null/ship_01/parts_group/parts_b" );
		if( m_RailSideTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_RailSideTrans Error!!" );
			}
			return false;
		}
		m_RoomTrans = transform.FindChild( "chr_null/ship_01/parts_group/parts_c" );
		if( m_RoomTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_RoomTrans Error!!" );
			}
			return false;
		}
		m_HeadTrans = transform.FindChild( "chr_null/ship_01/parts_group/parts_d" );
		if( m_HeadTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_HeadTrans Error!!" );
			}
			return false;
		}
		// Base, floor and flag are one level deeper here, under ship_01/ship/ship_base.
		m_BaseTrans = transform.FindChild( "chr_null/ship_01/ship/ship_base/ship_base 1" );
		if( m_BaseTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_BaseTrans Error!!" );
			}
			return false;
		}
		m_FloorTrans = transform.FindChild( "chr_null/ship_01/ship/ship_base/ashiba" );
		if( m_FloorTrans == null )
		{
			if( Property.debugLog )
			{
				Debug.LogWarning( this + " m_FloorTrans Error!!" );
			}
			return false;
		}
		m_FlagTrans = transform.FindChild( "chr_null/ship_01/ship/ship_base/flag" );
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
		// NameToLayer gives -1 for an unknown layer name; all seven parts get the same value.
		int l = LayerMask.NameToLayer( layer );
		m_RailSideTrans.gameObject.layer = l;
		m_BaseTrans.gameObject.layer = l;
		m_RoomTrans.gameObject.layer = l;
		m_HeadTrans.gameObject.layer = l;
		m_BowTrans.gameObject.layer = l;
		m_FloorTrans.gameObject.layer = l;
		m_FlagTrans.gameObject.layer = l;
	}

	public override void SetVisible( bool visible )
	{
		// Toggles only each part's own Renderer, not those of any child objects.
		m_BowTrans.renderer.enabled = visible;
		m_RailSideTrans.renderer.enabled = visible;
		m_RoomTrans.renderer.enabled = visible;
		m_HeadTrans.renderer.enabled = visible;
		m_BaseTrans.renderer.enabled = visible;
		m_FloorTrans.renderer.enabled = visible;
		m_FlagTrans.renderer.enabled = visible;
	}

	public override void SetNormalMode()
	{
		// Normal mode shows every part except the side rail and floor.
		SetVisible( false );
		m_BowTrans.renderer.enabled = true;
		m_BaseTrans.renderer.enabled = true;
		m_RoomTrans.renderer.enabled = true;
		m_HeadTrans.renderer.enabled = true;
		m_FlagTrans.renderer.enabled = true;
	}
	
	public override void SetBigGetMode()
	{
		// Big get mode narrows this to bow, base and flag.
		SetVisible( false );
		m_BowTrans.renderer.enabled = true;
		m_BaseTrans.renderer.enabled = true;
		m_FlagTrans.renderer.enabled = true;
	}

	public override void SetFishingMode()
	{
		// Fishing mode shows only the base and side rail; the floor stays hidden in all three
		// modes, though PartsInit still requires it to exist.
		SetVisible( false );
		m_BaseTrans.renderer.enabled = true;
		m_RailSideTrans.renderer.enabled = true;
	}
}
