/*
 * Runs GameSettings and UnityPlayerPrefs against the current-user registry key the tests name for
 * the game, checking both the values read back and the raw stored names. The constructor removes
 * the whole key tree before each test, with no error if it is absent, so each test starts from an
 * empty key.
 */
using KryndorLauncher;
using Microsoft.Win32;
using Xunit;

// Kayıt defteri testleri aynı anahtarı kullanır: birbirleriyle paralel çalışmazlar ve her biri temiz anahtarla başlar.
[Collection("Registry")]
public class RegistryTests {
    private const string KeyPath = @"Software\DefaultCompany\KryndorOnline";

    public RegistryTests() {
        Registry.CurrentUser.DeleteSubKeyTree(KeyPath, false);
    }

    /// <summary>
    /// Opens the key read-only and returns null when the key or the value is missing.
    /// </summary>
    private static object? Raw(string name) {
        using RegistryKey? k = Registry.CurrentUser.OpenSubKey(KeyPath);
        return k?.GetValue(name);
    }

    [Fact]
    public void GameSettings_EmptyKeyGivesDefaults() {
        GameSettings s = GameSettings.Load();
        Assert.Equal((1280, 720), (s.ScreenWidth, s.ScreenHeight));
        Assert.False(s.Windowed);
        Assert.True(s.VSync && s.Shadows && s.Bgm && s.Sfx);
        Assert.False(s.RememberId || s.RememberPassword);
    }

    [Fact]
    public void GameSettings_SaveThenLoad_LandsWhereUnityReads() {
        GameSettings s = GameSettings.Load();
        s.ScreenWidth = 1920; s.ScreenHeight = 1080; s.Windowed = true;
        s.VSync = false; s.Shadows = false; s.Bgm = false; s.Sfx = false;
        s.RememberId = true; s.RememberPassword = true;
        s.Save();

        GameSettings l = GameSettings.Load();
        Assert.Equal((1920, 1080), (l.ScreenWidth, l.ScreenHeight));
        Assert.True(l.Windowed && l.RememberId && l.RememberPassword);
        Assert.False(l.VSync || l.Shadows || l.Bgm || l.Sfx);
        // Stored names are the key plus _h plus a hash from UnityPlayerPrefs.Hash; a DWORD comes
        // back as a boxed int, so these compare with int literals.
        Assert.Equal(1920, Raw("Screenmanager Resolution Width_h182942802"));
        Assert.Equal(3, Raw("Screenmanager Fullscreen mode_h3630240806"));
        Assert.Equal(0, Raw("VSync_h" + UnityPlayerPrefs.Hash("VSync")));

        l.Windowed = false;
        l.Save();
        // Saving exclusive mode must replace the stored 3 with 0, not leave it in place.
        Assert.Equal(0, Raw("Screenmanager Fullscreen mode_h3630240806"));
        Assert.False(GameSettings.Load().Windowed);
    }

    [Fact]
    public void UnityPlayerPrefs_StringFloatAndDeleteKey() {
        // The non-ASCII text checks that strings round-trip unchanged.
        UnityPlayerPrefs.SetString("Name", "Işıl Gökçe Şahin Ümit");
        UnityPlayerPrefs.SetFloat("Volume", 0.75f);
        Assert.Equal("Işıl Gökçe Şahin Ümit", UnityPlayerPrefs.GetString("Name"));
        Assert.Equal(0.75f, UnityPlayerPrefs.GetFloat("Volume"));

        Assert.True(UnityPlayerPrefs.HasKey("Volume"));
        UnityPlayerPrefs.DeleteKey("Volume");
        Assert.False(UnityPlayerPrefs.HasKey("Volume"));
        Assert.Equal(0.5f, UnityPlayerPrefs.GetFloat("Volume", 0.5f));
    }
}
