// Stand-in for Xamarin.Essentials' Preferences: string values kept in preferences.json beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace Xamarin.Essentials
{
    public static class Preferences
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "preferences.json");

        static Dictionary<string, string> Load() => File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();

        public static string Get(string key, string defaultValue)
        {
            lock (file) return Load().GetValueOrDefault(key, defaultValue);
        }

        public static void Set(string key, string value)
        {
            lock (file)
            {
                var values = Load();
                if (value == null) values.Remove(key); else values[key] = value;
                File.WriteAllText(file, JsonSerializer.Serialize(values));
            }
        }
    }
}
