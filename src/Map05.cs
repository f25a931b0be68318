/*
 * Sets up the sky land map through MapLoad and binds it to one ambient track and one BGM track.
 * For this kind, MapLoad does not log the missing water component error. Init starts the ambient
 * track only when the env flag is on, and the pause and stop overrides are reached from
 * MapBase.SetPause and Release. No extra objects are added.
 */
using UnityEngine;

public class Map05 : MapBase {

	// コンストラクタ
	public Map05()
	{
	}

	public override bool Init( int magicNumber , bool bgmFlag=false, bool envFlag=false,bool skyFlag=true,bool seaFlag=true,bool uiSeaFlag=false )
	{
		if ( !MapLoad( MAP_KIND.SKY_LAND , bgmFlag, envFlag, seaFlag, skyFlag , uiSeaFlag )) { if( Property.debugLog ) Debug.LogWarning( "MapLoad Error!!" ); return false; }

		m_InstanceID = magicNumber;
		if ( GetEnvSoundFlag() )
		{
			SoundManager.FadeENV( "ENV_004" , 1.0f );
		}		
		return true ;
	}

	public override void Release()
	{
		if ( GetEnvSoundFlag() )
		{
			SoundManager.StopENV( "ENV_004" , 0.0f );
		}
		// The BGM is stopped before MapRelease destroys the map objects.
		SoundBGMStop();

		MapRelease();
	}

	public override void SoundBGMPlay()
	{
		if( GetBGMSoundFlag() )
		{
			SoundManager.FadeBGM( "BGM_006" , 0.3f );
		}
	}

	public override void SoundBGMPause( bool pause )
	{
		if( GetBGMSoundFlag() )
		{
			if( pause )
			{
				SoundManager.StopBGM( "BGM_006" , 0.0f );
			}
			else
			{
				SoundManager.PlayBGM( "BGM_006" , 0.0f );
			}
		}
	}

	public override void SoundBGMStop()
	{
		if( GetBGMSoundFlag() )
		{
			SoundManager.StopBGM( "BGM_006" , 0.0f );
		}
	}
	
	public override void SoundENVPause( bool pause )
	{
		if( GetEnvSoundFlag() )
		{
			if( pause )
			{
				SoundManager.StopENV( "ENV_004" , 0.0f );
			}
			else
			{
				SoundManager.PlayENV( "ENV_004" , 0.0f );
			}
		}
	}

}
