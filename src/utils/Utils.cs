/*
 * Scene helpers; deleteChildren destroys every child of a transform immediately.
 */
using System.Collections.Generic;
using UnityEngine;

namespace utils
{
    public class Utils
    {

        public static void deleteChildren(Transform parent)
        {
            var myList = new List<GameObject>();

            // Children are gathered first so that destroying them does not alter the hierarchy
            // mid-loop.
            foreach (Transform child in parent)
            {
                myList.Add(child.gameObject);
            }

            myList.ForEach(child => UnityEngine.Object.DestroyImmediate(child));
        }
    }
}
