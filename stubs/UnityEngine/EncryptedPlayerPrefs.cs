// Stand-in for the encrypted store that holds the unlock-all purchase. It reads no PlayerPrefs
// key: GetInt returns the default unless a test's own call stored a value.
using System.Collections.Generic;

public static class EncryptedPlayerPrefs
{
    internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

    public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out int v) ? v : defaultValue;

    public static void SetInt(string key, int value) => values[key] = value;
}
