/*
 * Two singleton bases. 单例基类 creates its instance the first time 单例 is read and calls Init once.
 * 单例模式 is a MonoBehaviour: the first Awake claims the instance and runs OnAwake and then Init, and
 * any later object carrying the same component is destroyed.
 */
using UnityEngine;

public class 单例基类<T> where T : 单例基类<T>, new()
{
    private static T instance;
    public virtual void Init()
    {

    }
    public static T 单例
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
                instance.Init();
            }
            return instance;
        }

    }
}

public class 单例模式<X> : MonoBehaviour where X :单例模式<X>
{
    private static X _instance;
    public virtual void Init()
    {

    }

    /// <summary>
    /// Returns null until the first Awake has run.
    /// </summary>
    public static X 单例
    {
        get
        {
            return _instance;
        }

    }

    private void Awake()
    {
        if (_instance == null)
        {
            _instance = this as X;
            if (_instance == null)
            {
                GameObject g = new GameObject();
                g.AddComponent<X>();
            }
            _instance.OnAwake();
            _instance.Init();
        }
        else
        {
            // DestroyImmediate removes the whole GameObject, not only the duplicate component.
            DestroyImmediate(gameObject);
        }
    }

    protected virtual void OnAwake()
    {

    }
}
