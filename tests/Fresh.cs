using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a fresh world: no objects, no saves, the game's static data as shipped.
static class Fresh
{
    // GameManager's statics as shipped, taken before any test runs (arrays copied: the game writes into
    // them). Invoking the type initializer again does not rerun it on this runtime.
    static readonly FieldInfo[] statics = typeof(GameManager).GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
    static readonly object[] shipped = statics.Select(f => Copy(f.GetValue(null))).ToArray();
    static object Copy(object v) => v is Array a ? a.Clone() : v;

    public static void World(string scene = null)
    {
        Host.Reset();
        Host.DataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "drift-tests", Guid.NewGuid().ToString("N"))).FullName;
        for (int i = 0; i < statics.Length; i++) statics[i].SetValue(null, Copy(shipped[i]));
        UnityEngine.Random.InitState(1);
        Play.Out = _ => { };
        Scenes.Register();
        if (scene != null) Host.LoadScene(scene);
    }
}
