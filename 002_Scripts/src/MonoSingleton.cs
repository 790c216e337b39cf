using UnityEngine;

/// <summary>
/// Base for scripts that live once: on Awake the object becomes the instance and Init runs, which
/// is the subclass's entry point.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T instance;

    void Awake()
    {
        instance = (T)this;
        instance.Init();
    }

    public virtual void Init()
    {
    }
}
