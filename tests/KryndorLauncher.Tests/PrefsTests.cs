/*
 * Checks that Prefs survives a save and load, and that a missing or malformed launcher_prefs.json
 * gives the keep values. xUnit makes a new instance for each test, so each test gets its own
 * random temp folder, which Dispose deletes with its contents.
 */
using System;
using System.IO;
using KryndorLauncher;
using Xunit;

public class PrefsTests : IDisposable {
    private readonly string _dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public PrefsTests() {
        Directory.CreateDirectory(_dir);
    }

    public void Dispose() {
        Directory.Delete(_dir, true);
    }

    [Fact]
    public void SaveThenLoad() {
        Prefs p = new Prefs {
            pendingGraphics = "yuksek", pendingRenderScale = 80, pendingFpsCap = 0,
            safeModeNext = true, pendingVSync = 0, pendingCharShadow = 1
        };
        p.Save(_dir);

        Prefs l = Prefs.Load(_dir);
        // The tuples compare all six fields at once; the byte casts match the field types so that
        // equal values make equal tuples.
        Assert.Equal(("yuksek", 80, 0, true, (byte)0, (byte)1),
            (l.pendingGraphics, l.pendingRenderScale, l.pendingFpsCap, l.safeModeNext, l.pendingVSync, l.pendingCharShadow));
    }

    [Fact]
    public void MissingOrUnreadableFileGivesKeepValues() {
        AssertKeep(Prefs.Load(_dir));
        File.WriteAllText(Path.Combine(_dir, "launcher_prefs.json"), "{ bozuk");
        AssertKeep(Prefs.Load(_dir));
    }

    private static void AssertKeep(Prefs p) {
        Assert.Equal(("", 0, -1, false, (byte)255, (byte)255),
            (p.pendingGraphics, p.pendingRenderScale, p.pendingFpsCap, p.safeModeNext, p.pendingVSync, p.pendingCharShadow));
    }
}
