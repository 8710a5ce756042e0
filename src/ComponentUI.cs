using System.Collections.Generic;
using UnityEngine;

public class ComponentUI : MonoBehaviour
{
    private Animator animatorCache;
    public Animator getAnimator(){
        if(!animatorCache)
        {
            // Unity's bool check treats a destroyed Animator as missing, so it is fetched again.
            animatorCache = getComponentCache<Animator>(animatorCache);            
        }
        return animatorCache;
    }

    
    public List<T> getComponents<T>()
    {
        return getComponents<T>(transform);
    }

    /// <summary>
    /// Looks at direct children only. Children without T are skipped.
    /// </summary>
    public List<T> getComponents<T>(Transform aTransform)
    {
        List<T> list = new List<T>();

        for(var i = 0; i < aTransform.childCount;i++)
        {
            T item = aTransform.GetChild(i).GetComponent<T>();
            
            if(item != null)
            {
                list.Add(item);
            }
        }
        
        return list;
    }

    public T getComponentCache<T>(T cache)
    {
        return getComponentCache<T>(null, cache);
    }

    /// <summary>
    /// A cache that is set and not destroyed is returned as is. hierarchy is a Transform.Find path,
    /// and a path that is not found throws.
    /// </summary>
    public T getComponentCache<T>(string hierarchy, T cache)
    {
        if(cache as Object)
            return cache;
        if (!string.IsNullOrEmpty(hierarchy))
        {
            cache = transform.Find(hierarchy).GetComponent<T>();
        }
        else
        {
            cache = GetComponent<T>();
        }

        return cache;
    }
}
