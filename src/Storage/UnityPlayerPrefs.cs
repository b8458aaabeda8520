/*
 * Reads and writes the current user's registry values under one fixed subkey, naming each value by
 * appending "_h" and a djb2-style hash to the key. Readers return a default (or false) when the
 * subkey or value is missing, when the value has an unexpected type, or when any exception is
 * thrown. Writers go through Write, which creates the subkey if needed and logs failures instead
 * of throwing. Ints are stored as DWORD, floats as a double's bit pattern in a QWORD, and strings
 * as NUL-terminated UTF-8 binary. No state survives between calls, since each call opens and
 * disposes its own registry handle.
 */
using System;
using System.Globalization;
using System.Text;

namespace KryndorLauncher;

/// <summary>
/// Kryndor'un UnityEngine.PlayerPrefs'i: Unity PlayerPrefs, Windows'ta HKEY_CURRENT_USER altindaki
/// Software\{Company}\{Product} anahtarina, deger adina "_h" ve 32-bit bir hash eki ekleyerek yazar.
/// Bu sinif ayni anahtari HKCU altinda okur ve yazar.
/// </summary>
public static class UnityPlayerPrefs
{
    public const string CompanyName = "DefaultCompany";
    public const string ProductName = "KryndorOnline";

    /// <summary>
    /// Relative to HKCU; every read, write and delete goes through this one path.
    /// </summary>
    private static string KeyPath => $@"Software\{CompanyName}\{ProductName}";

    public static bool StoreExists
    {
        get
        {
            // Any exception while opening, such as access denied, reports the store as absent.
            try
            {
                using var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath);
                return k is not null;
            }
            catch
            {
                return false;
            }
        }
    }

    /// <summary>
    /// PlayerPrefs anahtar adi hash'i (djb2 cesidi, UTF-8 baytlar uzerinden):
    /// <c>hash = 5381; foreach byte: hash = hash * 33 ^ b;</c>.
    /// </summary>
    public static uint Hash(string key)
    {
        // Worked example: for "a" (byte 97), 5381*33 = 177573, and 177573 ^ 97 = 177604.
        uint result = 5381;
        foreach (var b in Encoding.UTF8.GetBytes(key))
            result = unchecked((result * 33) ^ b);
        return result;
    }

    /// <summary>
    /// For example, "a" becomes "a_h177604"; invariant formatting keeps the digits independent of
    /// culture.
    /// </summary>
    private static string ValueName(string key) => key + "_h" + Hash(key).ToString(CultureInfo.InvariantCulture);

    public static bool HasKey(string key)
    {
        try
        {
            using var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath);
            // A value of any registry type counts as present.
            return k?.GetValue(ValueName(key)) is not null;
        }
        catch
        {
            return false;
        }
    }

    public static int GetInt(string key, int defaultValue = 0)
    {
        try
        {
            using var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath);
            var raw = k?.GetValue(ValueName(key));
            // A DWORD comes back as int; a QWORD comes back as long and keeps only its low 32
            // bits.
            return raw switch
            {
                int i => i,
                long l => unchecked((int)l),
                _ => defaultValue
            };
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>REG_QWORD olarak saklanan 64-bit IEEE754 double bit deseni okunur ve float'a cevrilir.</summary>
    public static float GetFloat(string key, float defaultValue = 0f)
    {
        try
        {
            using var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath);
            var raw = k?.GetValue(ValueName(key));
            return raw switch
            {
                long l => unchecked((float)BitConverter.Int64BitsToDouble(l)),
                int i => unchecked((float)BitConverter.Int64BitsToDouble(i)),
                _ => defaultValue
            };
        }
        catch
        {
            return defaultValue;
        }
    }

    /// <summary>Unity, REG_BINARY olarak null-terminated UTF-8 metin yazar; sondaki NUL'lar atilarak okunur.</summary>
    public static string GetString(string key, string defaultValue = "")
    {
        try
        {
            using var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath);
            if (k?.GetValue(ValueName(key)) is byte[] b)
            {
                var len = b.Length;
                // Drops every trailing zero byte, so an all-zero array yields an empty string.
                while (len > 0 && b[len - 1] == 0)
                    len--;
                return Encoding.UTF8.GetString(b, 0, len);
            }
            // Reached when the value is missing or is not binary data.
            return defaultValue;
        }
        catch
        {
            return defaultValue;
        }
    }

    public static void SetInt(string key, int value) => Write(key, value, Microsoft.Win32.RegistryValueKind.DWord);

    /// <summary>
    /// The float is widened to double before its bits are taken, which matches how GetFloat decodes
    /// it.
    /// </summary>
    public static void SetFloat(string key, float value)
        => Write(key, BitConverter.DoubleToInt64Bits(value), Microsoft.Win32.RegistryValueKind.QWord);

    public static void SetString(string key, string value)
    {
        // A null value is stored like an empty string, as a single NUL byte.
        var utf8 = Encoding.UTF8.GetBytes(value ?? string.Empty);
        // The extra byte stays zero because new arrays are zero-filled, and it supplies the
        // terminator.
        var withNul = new byte[utf8.Length + 1];
        Buffer.BlockCopy(utf8, 0, withNul, 0, utf8.Length);
        Write(key, withNul, Microsoft.Win32.RegistryValueKind.Binary);
    }

    public static void DeleteKey(string key)
    {
        try
        {
            using var k = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(KeyPath, true);
            // With false, an absent value is ignored; if the subkey is missing, k is null and
            // nothing happens.
            k?.DeleteValue(ValueName(key), false);
        }
        catch (Exception ex)
        {
            App.Log($"PlayerPrefs silinemedi ({key}): {ex.Message}");
        }
    }

    private static void Write(string key, object value, Microsoft.Win32.RegistryValueKind kind)
    {
        try
        {
            // Opens the subkey writable, creating it first if it does not exist.
            using var k = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(KeyPath);
            k!.SetValue(ValueName(key), value, kind);
        }
        catch (Exception ex)
        {
            // The error is only logged, so callers get no signal that the write failed.
            App.Log($"PlayerPrefs yazilamadi ({key}): {ex.Message}");
        }
    }
}
