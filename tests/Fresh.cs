using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in and the game keep static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Every test starts from a fresh world: no objects, no saves, the game's static data as shipped.
static class Fresh
{
    public static void World(string scene = null)
    {
        Host.Reset();
        Host.DataPath = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "drift-tests", Guid.NewGuid().ToString("N"))).FullName;
        typeof(GameManager).TypeInitializer.Invoke(null, null);
        UnityEngine.Random.InitState(1);
        Play.Out = _ => { };
        Scenes.Register();
        if (scene != null) Host.LoadScene(scene);
    }
}
