/*
 * Helpers for fetching UI elements by child path and for showing or hiding objects. Find maps a
 * path to a GameObject or a component of T. GameObject visibility uses NGUI UIRect alpha, while
 * Transform visibility parks the object at CUIManager.singleton.POS_PANEL_DISABLE_LOAD.
 */
using UnityEngine;

namespace MyExtensionMethod
{
    public static class UnityExtensionMethod
    {
        #region Transform
        /// <summary>
        /// 查找节点（用于获取界面元素）
        /// </summary>
        public static T Find<T>( this Transform tr, string path ) where T : class
        {
            // Only GameObject or Component subclasses are accepted; any other T throws even if the
            // path exists.
            var type = typeof(T);
            if( type == typeof(GameObject) )
            {
                return tr.Find( path ).gameObject as T;
            }

            if( type.IsSubclassOf( typeof(Component) ) )
            {
                return tr.Find( path ).GetComponent( type ) as T;
            }

            throw new UnityException( string.Format( "Not Find {0}:{1}", type.Name, path ) );
        }

        /// <summary>
        /// 查找节点（用于获取界面元素 输出型赋值）
        /// </summary>
        public static void Find<T>( this Transform tr, ref T t, string path ) where T : class
        {
            // Same rules as the returning overload, written through ref so a field can be filled
            // in place.
            var type = typeof(T);
            if( type == typeof(GameObject) )
            {
                t = tr.Find( path ).gameObject as T;
            }
            else if( type.IsSubclassOf( typeof(Component) ) )
            {
                t = tr.Find( path ).GetComponent( type ) as T;
            }
            else
            {
                throw new UnityException( string.Format( "Not Find {0}:{1}", type.Name, path ) );
            }
        }

        public static void SetVisiable( this GameObject go, bool isVisiable )
        {
            // Hiding sets alpha 0 and leaves the object active; an object without a UIRect gets a
            // UIWidget so there is an alpha to set.
            UIRect renderer = go.GetComponent<UIRect>();
            if( renderer == null )
            {
                renderer = go.AddComponent<UIWidget>();
                go.SetActive( true );
            }

            if( isVisiable && !go.activeSelf )
                go.SetActive( true );
            renderer.alpha = isVisiable ? 1 : 0;
        }

        /// <summary>
        /// 获取物体当前显示状态
        /// </summary>
        public static bool IsVisiable( this GameObject go )
        {
            UIRect renderer = go.GetComponent<UIRect>();
            if( renderer == null )
            {
                return go.activeSelf;
            }

            // Only full alpha counts as visible, so a widget at alpha 0.5 reports false.
            return Mathf.Abs( renderer.alpha - 1 ) < float.Epsilon;
        }

        public static void SetVisiable( this Transform tr, bool isVisiable, Vector3 pos = default(Vector3) )
        {
            // pos defaults to the local origin; hiding keeps the object active and only moves it.
            if( isVisiable )
            {
                var go = tr.gameObject;
                if( !go.activeSelf )
                {
                    go.SetActive( true );
                }
                tr.localPosition = pos;
            }
            else
            {
                tr.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
            }
        }

        /// <summary>
        /// 获取物体当前显示状态
        /// </summary>
        public static bool IsVisiable( this Transform tr )
        {
            // Unity's Vector3 == is approximate (within about 1e-5), so a position very near the
            // parking spot also counts as hidden.
            bool isAtDisablePos = tr.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
            if( isAtDisablePos == true )
            {
                return false;
            }

            return tr.gameObject.activeSelf;
        }
        #endregion
    }
}
