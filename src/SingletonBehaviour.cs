/*
 * Lazily finds and caches one scene object of type T, and a null or destroyed cache triggers a new
 * search on the next read.
 */
using UnityEngine;

/*! \brief Personalized Behaviour class for Singleton use.
 */
public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour 
{
    protected static T _instance;
    public static T instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));
            }
            return _instance;
        }
    }
}
