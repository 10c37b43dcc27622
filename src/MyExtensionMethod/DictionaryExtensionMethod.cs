/*
 * Chainable Dictionary helpers: the mutators return the same dictionary so calls can be strung
 * together.
 */
using System.Collections.Generic;
using System.Collections;

namespace MyExtensionMethod
{
    public static class DictionaryExtensionMethod
    {
        /// <summary>
        /// An existing key keeps its value, where Dictionary.Add alone would throw
        /// ArgumentException.
        /// </summary>
        public static Dictionary<TKey, TValue> TryAdd<TKey, TValue>( this Dictionary<TKey, TValue> dict, TKey key, TValue value )
        {
            if( !dict.ContainsKey( key ) )
                dict.Add( key, value );

            return dict;
        }

        /// <summary>
        /// The indexer inserts or overwrites, so a duplicate key never throws.
        /// </summary>
        public static Dictionary<TKey, TValue> AddOrPeplace<TKey, TValue>( this Dictionary<TKey, TValue> dict, TKey key, TValue value )
        {
            dict[key] = value;
            return dict;
        }

        /// <summary>
        /// One TryGetValue lookup; an absent key yields defaultValue, which is default(TValue) when
        /// omitted.
        /// </summary>
        public static TValue GetValue<TKey, TValue>( this Dictionary<TKey, TValue> dict, TKey key, TValue defaultValue = default( TValue ) )
        {
            TValue value;
            return dict.TryGetValue( key, out value ) ? value : defaultValue;
        }

        public static Dictionary<TKey, TValue> AddRange<TKey, TValue>( this Dictionary<TKey, TValue> dict, IEnumerable<KeyValuePair<TKey, TValue>> values, bool replaceExisted )
        {
            var enumerator = values.GetEnumerator();
            while( enumerator.MoveNext() )
            {
                var current = enumerator.Current;
                // With replaceExisted false, the first value seen for a key wins, even among
                // duplicates inside values; with true, the last one wins.
                if( !dict.ContainsKey( current.Key ) || replaceExisted )
                    dict[current.Key] = current.Value;
            }

            return dict;
        }
    }
}
