/*
 * Sets up the resort map through MapLoad and binds it to one ambient track and one BGM track. Init
 * starts the ambient track only when MapLoad stored an enabled env flag. The pause and stop
 * overrides toggle the same tracks and are reached from MapBase.SetPause and from Release. This
 * map adds no extra objects, so the base ExtLoad and InitExtLocator run unchanged.
 */
using UnityEngine;

public class Map04 : MapBase {


	// コンストラクタ
	public Map04()
	{
	}

	public override bool Init( int magicNumber , bool bgmFlag=false, bool envFlag=false,bool skyFlag=true,bool seaFlag=true,bool uiSeaFlag=false )
	{
		if ( !MapLoad( MAP_KIND.RESORT , bgmFlag, envFlag, seaFlag, skyFlag , uiSeaFlag ) ) { if( Property.debugLog ) Debug.LogWarning( "MapLoad Error!!" ); return false; }

		m_InstanceID = magicNumber;

		if ( GetEnvSoundFlag() )
		{
			SoundManager.FadeENV( "ENV_001" , 1.0f );
		}		
		return true ;
	}

	public override void Release()
	{
		if ( GetEnvSoundFlag() )
		{
			SoundManager.StopENV( "ENV_001" , 0.0f );
		}		
		// The BGM is stopped before MapRelease destroys the map objects.
		SoundBGMStop();

		MapRelease();
	}

	
	public override void SoundBGMPlay()
	{
		if( GetBGMSoundFlag() )
		{
			SoundManager.FadeBGM( "BGM_003" , 0.3f );
		}
	}

	public override void SoundBGMPause( bool pause )
	{
		if( GetBGMSoundFlag() )
		{
			if( pause )
			{
				SoundManager.StopBGM( "BGM_003" , 0.0f );
			}
			else
			{
				SoundManager.PlayBGM( "BGM_003" , 0.0f );
			}
		}
	}

	public override void SoundBGMStop()
	{
		if( GetBGMSoundFlag() )
		{
			SoundManager.StopBGM( "BGM_003" , 0.0f );
		}
	}
	
	public override void SoundENVPause( bool pause )
	{
		if( GetEnvSoundFlag() )
		{
			if( pause )
			{
				SoundManager.StopENV( "ENV_001" , 0.0f );
			}
			else
			{
				SoundManager.PlayENV( "ENV_001" , 0.0f );
			}
		}
	}

}
