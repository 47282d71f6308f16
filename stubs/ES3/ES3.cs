// Small working replacement for Easy Save (ES3): keys and values kept as JSON in one real file,
// named by the environment variable GAME_SAVE (default SaveFile.es3 in the working folder), so
// settings and saves survive a restart of the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

public static class ES3
{
    static readonly JsonSerializerOptions sOptions = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

    static string FilePath => Environment.GetEnvironmentVariable("GAME_SAVE") is string p && p != "" ? p : "SaveFile.es3";

    static Dictionary<string, JsonElement> Read()
    {
        if (!File.Exists(FilePath)) return new Dictionary<string, JsonElement>();
        return JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, JsonElement>();
    }

    static void Write(Dictionary<string, JsonElement> data) => File.WriteAllText(FilePath, JsonSerializer.Serialize(data, sOptions));

    public static bool KeyExists(string key) => Read().ContainsKey(key);

    public static void Save<T>(string key, T value)
    {
        var data = Read();
        data[key] = JsonSerializer.SerializeToElement(value, sOptions);
        Write(data);
    }

    public static T Load<T>(string key)
    {
        if (!Read().TryGetValue(key, out var v)) throw new KeyNotFoundException("Key \"" + key + "\" was not found in file \"" + FilePath + "\".");
        return v.Deserialize<T>(sOptions);
    }

    public static T Load<T>(string key, T defaultValue) => KeyExists(key) ? Load<T>(key) : defaultValue;

    public static void DeleteKey(string key)
    {
        var data = Read();
        if (data.Remove(key)) Write(data);
    }
}
