/*
 * Typed Hashtable read: missing keys give default(T), and a value of another type makes the cast
 * throw.
 */
using System.Collections;


namespace MyExtensionMethod
{
    public static class HashtableExtensionMethod
    {
        public static T GetValue<T>( this Hashtable table, string key )
        {
            if( table.ContainsKey( key ) )
                return (T)table[key];

            return default(T);
        }
    }
}
