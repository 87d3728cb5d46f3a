/*
 * Builds a dictionary from an array of values keyed by each value's GetID. Entries whose ID equals
 * the invalid ID are skipped, and for a repeated ID the first entry is kept. Get returns default,
 * null for reference values, instead of throwing on a missing key.
 */
using System;
using System.Collections.Generic;

public class EL_IDMap<T_ID, T_VALUE> : Dictionary<T_ID, T_VALUE>
    where T_ID : IComparable
    where T_VALUE : EL_IDMapValue<T_ID> {

    readonly T_ID mInvalidID;

    public EL_IDMap( T_VALUE[] iArray, T_ID iInvalidID ) {
        mInvalidID = iInvalidID;
        for ( int i = 0; i < iArray.Length; ++i ) {
            T_ID id = iArray[i].GetID();
            if ( id.CompareTo( mInvalidID ) == 0 ) {
                continue;
            }
            if ( ContainsKey( id ) ) {
                continue;
            }
            Add( id, iArray[i] );
        }
    }

    public T_VALUE Get(T_ID iID) {
        T_VALUE item;
        if(TryGetValue(iID, out item)==false) {
            item = default(T_VALUE);
        }
        return item;
    }
}
