// Stand-in for Easy Save 3 (ES3), the save library: a small working replacement that keeps keys with
// typed values in JSON files (System.Text.Json) under UnityEngine.Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;

/// <summary>
/// Saves and loads keys in a file (the default file when no path is named); Save writes at once.
/// </summary>
public static class ES3
{
    public const string DefaultFile = "SaveFile.es3";

    private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { WriteIndented = true };

    public static bool KeyExists(string key, string path = DefaultFile) => Read(FullPath(path)).ContainsKey(key);

    /// <summary>Throws KeyNotFoundException when the key (or its file) is missing.</summary>
    public static T Load<T>(string key, string path = DefaultFile) => Get<T>(Read(FullPath(path)), key, path);

    public static void Save<T>(string key, T value, string path = DefaultFile)
    {
        var fullPath = FullPath(path);
        var keys = Read(fullPath);
        keys[key] = ToNode(value);
        Write(fullPath, keys);
    }

    public static bool FileExists(string path = DefaultFile) => File.Exists(FullPath(path));

    public static void DeleteFile(string path = DefaultFile) => File.Delete(FullPath(path));

    /// <summary>A relative path lies under persistentDataPath, read anew on each call.</summary>
    internal static string FullPath(string path) => Path.Combine(UnityEngine.Application.persistentDataPath, path);

    internal static JsonObject Read(string fullPath) =>
        File.Exists(fullPath) ? JsonNode.Parse(File.ReadAllText(fullPath))?.AsObject() ?? new JsonObject() : new JsonObject();

    internal static void Write(string fullPath, JsonObject keys)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(fullPath));
        File.WriteAllText(fullPath, keys.ToJsonString(_options));
    }

    internal static JsonNode ToNode<T>(T value) => JsonSerializer.SerializeToNode(value, _options);

    internal static T Get<T>(JsonObject keys, string key, string path)
    {
        if (!keys.TryGetPropertyValue(key, out var node))
        {
            throw new KeyNotFoundException($"Key \"{key}\" was not found in file \"{path}\".");
        }
        return node.Deserialize<T>(_options);
    }
}

/// <summary>
/// A save file read once when made; Save keeps keys in memory until Sync writes them all.
/// </summary>
public class ES3File
{
    private readonly string _path;
    private readonly string _fullPath;
    private readonly JsonObject _keys;

    public ES3File(string path)
    {
        _path = path;
        _fullPath = ES3.FullPath(path);
        _keys = ES3.Read(_fullPath);
    }

    public bool KeyExists(string key) => _keys.ContainsKey(key);

    public T Load<T>(string key) => ES3.Get<T>(_keys, key, _path);

    public void Save<T>(string key, T value) => _keys[key] = ES3.ToNode(value);

    public void Sync() => ES3.Write(_fullPath, _keys);
}
