/*
 * Makes one component of type T the shared instance: Instance finds it on demand, and Awake keeps
 * the first one and destroys later copies.
 */
using UnityEngine;

public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    protected static T _instance;
    protected MonoSingleton() { }

    public static T Instance {
        get {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
            }

            return _instance;
        }
    } //property

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this as T)
        {
            Destroy(gameObject);
            return;
        }
        
        // Init runs only on the kept instance, after registration.
        Init();
    }

    // init instance data
    public virtual void Init() { }
}
