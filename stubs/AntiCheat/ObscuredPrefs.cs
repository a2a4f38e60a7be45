// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredPrefs), written from the game's callers.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    // Keys and values are stored in PlayerPrefs XOR-ed with a fixed pass phrase and base64-encoded.
    public static class ObscuredPrefs
    {
        const string CryptoKey = "e806f6";

        static string Encrypt(string value)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value);
            for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)CryptoKey[i % CryptoKey.Length];
            return Convert.ToBase64String(bytes);
        }

        static string Decrypt(string stored)
        {
            byte[] bytes;
            try { bytes = Convert.FromBase64String(stored); }
            catch (FormatException) { return null; }
            for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)CryptoKey[i % CryptoKey.Length];
            return Encoding.UTF8.GetString(bytes);
        }

        public static bool HasKey(string key) { return PlayerPrefs.HasKey(Encrypt(key)); }

        public static void SetString(string key, string value) { PlayerPrefs.SetString(Encrypt(key), Encrypt(value ?? "")); }

        public static string GetString(string key)
        {
            string storedKey = Encrypt(key);
            if (!PlayerPrefs.HasKey(storedKey)) return "";
            return Decrypt(PlayerPrefs.GetString(storedKey)) ?? "";
        }
    }
}
