/*
 * Keeps one persistent instance per subclass. The first object to run Awake initializes, survives
 * scene loads and becomes the shared instance; later copies destroy their own GameObject.
 */
using UnityEngine;

//シングルトンのスクリプト
public abstract class EL_Singleton<T> : MonoBehaviour where T : EL_Singleton<T>
{

	private static T sInstance;

	/// <summary>
	/// get関数
	/// </summary>
	/// <returns>Instance</returns>
	public static T GetInstance()
	{
		return sInstance;
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	void Awake()
	{
		if( ( sInstance != null ) && ( sInstance != this ) )
		{
			Destroy( this.gameObject );
			return;
		}

		this.Initialize();
		DontDestroyOnLoad( this.gameObject );
		// Assigned only after Initialize, so GetInstance still returns null while Initialize runs.
		sInstance = (T)this;
	}

	/// <summary>
	/// 初期化関数
	/// </summary>
	protected abstract void Initialize();
}

public abstract class EL_SingletonBase : MonoBehaviour
{
}
