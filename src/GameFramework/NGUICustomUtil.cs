/*
 * Looks up a component of type T on a direct child of a container by the child's name. It logs an
 * error and returns null when the container is null or no match exists.
 */
using UnityEngine;

namespace GameFramework
{
    //<summary>
    //自訂工具用utility
    //</summary>
    public class NGUICustomUtil
    {
        //<summary>
        //以 Child gameobjectName 取得對應之Component
        //</summary>
        //<param name="gameobjectName">回傳Component所屬的GameObject name</param>
        //<returns>element,or by default (T)(object)null.</returns>
        public static T getChildElement<T>(GameObject container, string gameobjectName) where T : MonoBehaviour
        {
            if (container == null)
            {
                Debug.LogError("getChildElement : container =null");
                return default(T);
            }

            // This covers the container and every active descendant, so the parent check below
            // narrows the matches to direct children; an inactive child is never found.
            Transform[] drags = container.GetComponentsInChildren<Transform>();

            foreach (Transform drag in drags)
            {
                var go = drag.gameObject;
                // If several direct children share the name, the first in traversal order that
                // carries T wins; a same-named child without T is skipped.
                if (go.name == gameobjectName && go.transform.parent == container.transform)
                {
                    var temp = go.GetComponent<T>();
                    if (temp != null && temp.name == gameobjectName && temp.transform.parent == container.transform)
                    {
                        return temp;
                    }
                }
            }

            Debug.LogError("GetChildElement: 無法在 [" + container.name + "] 找到元件 [" + gameobjectName + "]");

            // For a MonoBehaviour type, default(T) is null, so callers must check the result.
            return default(T);
        }
    }
}
