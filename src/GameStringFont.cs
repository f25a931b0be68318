/*
 * Swaps the text of the exSpriteFont on the same object for the game string found under the
 * object's name, and leaves the text as it is when that lookup returns an empty string.
 */
using UnityEngine;
/// <summary>
/// ゲーム文字列フォント表示.
/// ゲーム文字列とフォントを連携して表示するためのクラス.
/// </summary>
[AddComponentMenu("ex2D Helper/GameString Font")]
[ExecuteInEditMode]
public class GameStringFont : MonoBehaviour
{
	//
	// 変数(非公開)
	//
	protected exSpriteFont spriteFont; // ex2Dフォント.
	
	//
	// 関数(非公開)
	//
	void Awake ()
    {
		//自分のフォントオブジェクトを取得する。
		spriteFont = gameObject.GetComponent<exSpriteFont>();
	}
	
	void Start ()
    {
		string buf = GameString.GetString( gameObject.name );	//文字列バッファを取得。
		//存在しない文字列の場合、変更しない。
		if ( buf != string.Empty ) {
			//ゲーム文字を設定する。
			spriteFont.text = GameString.GetString( gameObject.name );
		}
	}
}
