using UnityEngine;

/// <summary>
/// Base for scripts that live once: the first object becomes the instance, is kept across scene
/// loads and runs Init, which is the subclass's entry point. A later object of the same type (the
/// next scene's own) goes away without running Init.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T instance;

    void Awake()
    {
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = (T)this;
        DontDestroyOnLoad(gameObject);
        instance.Init();
    }

    public virtual void Init()
    {
    }
}
