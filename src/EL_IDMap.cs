/*
 * Builds a Dictionary from an array of values that each report their own key. Entries whose key
 * equals the given invalid ID, or repeats an earlier key, are logged and skipped. Get returns
 * default instead of throwing when a key is missing.
 */
using UnityEngine;
using System.Collections.Generic;

//
// IDで検索可能なDictionaryの代わりを作る
//
public class EL_IDMap<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE> where T_VALUE : EL_IDMapValue<T_ID> where T_ID : System.IComparable
{
    private readonly T_ID mInvalidID;

    //
    //生成
    //
    public EL_IDMap( T_VALUE[] iArray, T_ID iInvalidID )
    {
        this.mInvalidID = iInvalidID;

        for ( int i = 0; i < iArray.Length; ++i )
        {
            T_ID key = iArray[i].GetID();

            if ( key.CompareTo( this.mInvalidID ) == 0 ) // invalid(不正)IDかどうか
            {
                Debug.LogError( string.Format( "EL_IDMap<{0}> : invalid id [{1}] = {2}", typeof(T_VALUE), i, key ) );
            }
            else if ( this.ContainsKey( key ) == true )  // 既に同じキーがあるか
            {
                Debug.LogError( string.Format( "EL_IDMap<{0}> : overlap id [{1}] = {2}", typeof(T_VALUE), i, key ) );
            }
            else
            {
                this.Add( key, iArray[i] );
            }
        }
    }

    //
    //通常時
    //
    public T_VALUE Get( T_ID iID )
    {
        T_VALUE Ret;

        if ( this.TryGetValue( iID, out Ret ) == false ) // 検索に失敗した場合
        {
            Ret = default(T_VALUE);
        }

        return Ret;
    }
}

//
// EL_IDMapに入れる値: 自分のIDを返す
//
public interface EL_IDMapValue<T_ID>
{
    T_ID GetID();
}
