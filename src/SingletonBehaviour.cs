/*
 * Keeps the first instance of T to wake as the static Instance, and at once destroys the
 * GameObject of any later duplicate.
 */
using UnityEngine;
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance;
    public static T Instance
    {
        get
        {
            return instance;
        }

    }
    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this as T; 
        }
        else
        {
            DestroyImmediate(gameObject);
            return;
        }
    }
}
