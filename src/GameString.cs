/// <summary>
/// 文字表示用に、英語、日本語の切り替えを管理する。
/// </summary>
public class GameString : EL_Singleton<GameString>
{
    #region Public Variables
    [System.Serializable]
	public class LocalStrings : EL_IDMapValue<string>, System.IComparable<LocalStrings>
	{
		/// <summary>
	    /// 文字列のID
	    /// </summary>
		public string ID;

		/// <summary>
	    /// 言語ごとの文字列
	    /// </summary>
		public string[] Strings = new string[ 4 ];

		/// <summary>
	    /// 初期化
	    /// </summary>
		public LocalStrings()
		{
			this.ID		 = string.Empty;

			// The four slots are language indexes. sIndex picks one, and GetString returns blank
			// for an index past the array.
			for( int i = 0; i < 4; ++i )
			{
				this.Strings[ i ] = string.Empty;
			}
		}

		public string GetID()
		{
			return this.ID;
		}

		public int CompareTo( LocalStrings other )
		{
			return this.ID.CompareTo( other.ID );
		}
	}

	/// <summary>
	/// 日本語・英語の文字列管理のために必要
    /// GameStringで使用する文字選定
    /// </summary>
	/// <remarks>
	/// ※ View上にScriptをObjectを置く事ができないので、
	/// かわりにGameStringが持てる仕様へ変更
	/// </remarks>

	public float[] characterSpacings;
  /// <summary>
  /// 行感覚設定
  /// </summary>
	public float[] lineSpacings;

	/// <summary>
  	/// 文字列のパターン
  	/// </summary>
	public LocalStrings[] Strings;
	#endregion


	#region Private Variables
	/// <summary> 多言語対応の言語リストをもつインスタンス </summary>
	private static GameString.LocalStrings[] sStrings		 = null;

	/// <summary> 多言語対応の言語をもつ変数 </summary>
	private static EL_IDMap<string, GameString.LocalStrings> sStringMap		= null;

	/// <summary>
    /// 使用する言語リスト用のインデックス変数
    /// </summary>
	private static int sIndex;
	#endregion

	#region Public Methods
	/// <summary>
  	/// インデックスのセッター関数
  	/// </summary>
	/// <param name="iIndex">iIndex</param>
	public static void SetIndex( int iIndex )
	{
		sIndex = iIndex;
	}

	/// <summary>
  	/// インデックスのゲッター関数
  	/// </summary>
	/// <returns>インデックスの値</returns>
	public static int GetIndex()
	{
		return sIndex;
	}

	/// <summary>
  	/// 指定された言語リストのIDをもつ文字列を返却
  	/// </summary>
  	/// <remarks>
  	/// 言語のないものはブランクを返す
  	/// </remarks>
	/// <param name="iID">iID</param>
	/// <returns>言語文字列 or ブランク</returns>
	public static string GetString ( string iID )
	{
		// Before Initialize has run the map is null, so every lookup returns blank instead of
		// throwing.
		if( ( sStringMap == null ) || ( sStringMap.ContainsKey( iID ) == false ) ) // 文字管理インスタンスの存在チェック  OR    文字があるかどうかをチェック
		{
			return string.Empty;
		}

		GameString.LocalStrings strings = sStringMap[ iID ];						// 言語ごとの文字データを取得

		if ( sIndex >= strings.Strings.Length ) // 現在の言語がデータとしてあるかチェック
		{
			return string.Empty;
		}

    // Stored text holds the two characters backslash and n, which become a real line break here.
    // "A\nB" shows as two lines.
    return strings.Strings[ sIndex ].Replace( @"\n", "\n" );					// 該当言語の文字を返信
	}

  /// <summary>
  /// 初期化
  /// </summary>
	protected override void Initialize()
	{
		sStrings	 = this.Strings;
		// An empty string is the invalid ID, so entries left with a blank ID are skipped.
		sStringMap = new EL_IDMap<string, GameString.LocalStrings>( sStrings, string.Empty);

		sIndex		 = Property.LanguageIndex;

		// Lookups only use the static fields, so the component is disabled once they are filled.
		base.enabled = false;
	}
	#endregion
}
