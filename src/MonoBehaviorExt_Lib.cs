/*
 * Adds a coroutine wrapper that records a typed result or exception, and a helper that returns a
 * component or adds it. StartCoroutine<T> drives the coroutine through InternalRoutine so Value
 * can be read afterward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class MonoBehaviorExt
{
    public static Coroutine<T> StartCoroutine<T>(this MonoBehaviour obj, IEnumerator coroutine)
    {
        Coroutine<T> coroutineObj = new Coroutine<T>();
        coroutineObj.coroutine = obj.StartCoroutine(coroutineObj.InternalRoutine(coroutine));
        return coroutineObj;
    }

    public static T GetOrAddComponent<T>(this Transform child) where T : Component
    {
        T result = child.GetComponent<T>();
        if (result == null)
        {
            result = child.gameObject.AddComponent<T>();
        }
        return result;
    }
}

public class Coroutine<T>
{
    T returnVal;
    System.Exception e;

    // expose the launched coroutine
    public UnityEngine.Coroutine coroutine;

    /// <summary>
    /// Rethrows an exception caught while stepping the coroutine; until a result is found it
    /// returns default(T).
    /// </summary>
    public T Value { get { if (e != null) throw e; return returnVal; } }
    
    public IEnumerator InternalRoutine(IEnumerator coroutine)
    {
        while (true)
        {
            try
            {
                if (!coroutine.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception e)
            {
                this.e = e;
                break;
            }

            object currentIteration = coroutine.Current;
            // The first yielded value of exactly type T becomes the result and stops the inner
            // coroutine; a subclass of T passes on to Unity instead.
            if (currentIteration != null && currentIteration.GetType() == typeof(T))
            {
                returnVal = (T)currentIteration;
                yield break;
            }

            // Other values, such as WaitForSeconds, pass through so Unity still waits on them.
            yield return coroutine.Current;
        }
    }
}
