/*
 * Removes the first element matching the predicate, if any, and appends the new item; a null
 * predicate returns false with the list unchanged.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MyExtensionMethod
{
    public static class ListExtensionMethod
    {
        public static bool AddOrPeplace<T>( this List<T> list, T data, Predicate<T> match )
        {
            if( match == null )
                return false;

            var index = list.FindIndex( match );
            if( index >= 0 )
            {
                list.RemoveAt( index );
            }
            list.Add( data ); //移至列表尾部
            return true;
        }
    }
}
