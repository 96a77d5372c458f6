// Stands in for Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): PlayerPrefs whose keys
// and values are stored masked (xor with a crypto key, then base64).
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    /// <summary>
    /// Keeps strings, and ints as decimal text, in PlayerPrefs, masking key and value alike: UTF-8
    /// bytes xored with a fixed repeating key, then base64.
    /// </summary>
    public static class ObscuredPrefs
    {
        const string cryptoKey = "e806f6";

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string stored = GetString(key, null);
            int value;
            return stored != null && int.TryParse(stored, out value) ? value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(Mask(key), Mask(value));
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string maskedKey = Mask(key);
            return PlayerPrefs.HasKey(maskedKey) ? Unmask(PlayerPrefs.GetString(maskedKey, "")) : defaultValue;
        }

        static byte[] Xor(byte[] data)
        {
            for (int i = 0; i < data.Length; i++) data[i] ^= (byte)cryptoKey[i % cryptoKey.Length];
            return data;
        }

        static string Mask(string text)
        {
            return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(text)));
        }

        static string Unmask(string masked)
        {
            return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(masked)));
        }
    }
}
