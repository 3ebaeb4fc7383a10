// Stand-in for the anti-cheat prefs (CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs): ints kept
// in PlayerPrefs under their own hashed key, in an obscured form.
using System;
using System.Text;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const int Mask = 0x5A3C9E17;

        private static string Key(string key) => "obscured_" + Convert.ToBase64String(Encoding.UTF8.GetBytes(key));

        public static void SetInt(string key, int value) => PlayerPrefs.SetString(Key(key), Convert.ToBase64String(BitConverter.GetBytes(value ^ Mask)));

        public static int GetInt(string key, int defaultValue = 0)
        {
            string stored = PlayerPrefs.GetString(Key(key), null);
            return stored == null ? defaultValue : BitConverter.ToInt32(Convert.FromBase64String(stored), 0) ^ Mask;
        }
    }
}
