using System.IO;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Keeps each object as JSON in a file named after it under the persistent data path.
/// </summary>
public static class SaveManager
{
    public static void Save(object obj, string name)
    {
        File.WriteAllText(GetPath(name), JsonConvert.SerializeObject(obj));
    }

    public static bool FileExist(string name)
    {
        return File.Exists(GetPath(name));
    }

    public static T Load<T>(string name)
    {
        return JsonConvert.DeserializeObject<T>(File.ReadAllText(GetPath(name)));
    }

    private static string GetPath(string name)
    {
        return Path.Combine(Application.persistentDataPath, name + ".json");
    }
}
