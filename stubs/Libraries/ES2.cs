// Stand-in for Easy Save 2 (ES2) (library replacement): each key is one JSON file under
// Application.persistentDataPath.
using System;
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    private static string PathOf(string id) => Path.Combine(Application.persistentDataPath, id + ".es2.json");

    public static void Save<T>(T value, string id)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        // The runtime type is used so that a string[] passed as System.Array is written as strings.
        Type type = value == null ? typeof(T) : value.GetType();
        File.WriteAllText(PathOf(id), JsonSerializer.Serialize(value, type));
    }

    public static bool Exists(string id) => File.Exists(PathOf(id));

    public static T Load<T>(string id) => JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(id)));

    public static T[] LoadArray<T>(string id) => JsonSerializer.Deserialize<T[]>(File.ReadAllText(PathOf(id)));
}
