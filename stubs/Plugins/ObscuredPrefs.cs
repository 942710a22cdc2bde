// Stand-in for the anti-cheat plug-in's ObscuredPrefs class (saved values kept obscured in
// PlayerPrefs). Written from the game's calls: Get/Set of int, float and string, DeleteAll, Save
// and the onAlterationDetected callback.
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        /// <summary>Called when a stored value fails its check (changed outside ObscuredPrefs).</summary>
        public static Action onAlterationDetected;

        static readonly byte[] Mask = Encoding.UTF8.GetBytes("bus-prefs-mask");

        public static void SetInt(string key, int value) => SetString(key, value.ToString(CultureInfo.InvariantCulture));

        public static int GetInt(string key) =>
            int.TryParse(GetString(key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int v) ? v : 0;

        public static void SetFloat(string key, float value) => SetString(key, value.ToString("R", CultureInfo.InvariantCulture));

        public static float GetFloat(string key) =>
            float.TryParse(GetString(key), NumberStyles.Float, CultureInfo.InvariantCulture, out float v) ? v : 0f;

        public static void SetString(string key, string value)
        {
            value ??= "";
            PlayerPrefs.SetString(Obscure(key), Obscure(value) + ":" + Check(key, value));
        }

        /// <summary>The stored string, or "" when missing or altered.</summary>
        public static string GetString(string key)
        {
            string storedKey = Obscure(key);
            if (!PlayerPrefs.HasKey(storedKey))
                return "";
            string stored = PlayerPrefs.GetString(storedKey, "");
            int colon = stored.LastIndexOf(':');
            string value = colon < 0 ? null : Reveal(stored.Substring(0, colon));
            if (value == null || stored.Substring(colon + 1) != Check(key, value))
            {
                onAlterationDetected?.Invoke();
                return "";
            }
            return value;
        }

        public static void DeleteAll() => PlayerPrefs.DeleteAll();

        public static void Save() => PlayerPrefs.Save();

        static string Obscure(string text) => Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text ?? "")));

        static string Reveal(string text)
        {
            try { return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(text))); }
            catch (FormatException) { return null; }
        }

        static byte[] Xor(byte[] data)
        {
            for (int i = 0; i < data.Length; i++)
                data[i] ^= Mask[i % Mask.Length];
            return data;
        }

        static string Check(string key, string value) =>
            Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(key + "\n" + value)), 0, 8);
    }
}
