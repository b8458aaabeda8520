using System;
using System.IO;
using System.Text.Json;

namespace KryndorLauncher {
    /// <summary>
    /// Başlatıcının oyunun bir sonraki açılışı için ayarları; oyun bunları kurulum klasöründeki
    /// launcher_prefs.json dosyasından okur. Alan adları dosyadaki adlardır.
    /// </summary>
    public class Prefs {
        private const string FileName = "launcher_prefs.json";
        /// <summary>
        /// The settings are public fields, not properties; without IncludeFields they would be
        /// neither written nor read.
        /// </summary>
        private static readonly JsonSerializerOptions Json = new JsonSerializerOptions { IncludeFields = true };

        public string pendingGraphics = "";  // "" = koru, yoksa cokdusuk/dusuk/orta/yuksek/ultra
        public int pendingRenderScale;       // 0 = koru, yoksa 50..100
        public int pendingFpsCap = -1;       // -1 = koru, 0 = sınırsız, yoksa fps
        public bool safeModeNext;
        public byte pendingVSync = 255;      // 255 = değişiklik yok, kullanıcı değiştirdiyse 1/0
        /// <summary>
        /// Same 255/1/0 encoding as pendingVSync.
        /// </summary>
        public byte pendingCharShadow = 255;

        public static Prefs Load(string dir) {
            string path = Path.Combine(dir, FileName);
            try {
                // A missing file, bad JSON or a JSON null all give the keep values; the error is
                // only logged.
                if (File.Exists(path))
                    return JsonSerializer.Deserialize<Prefs>(File.ReadAllText(path), Json) ?? new Prefs();
            } catch (Exception ex) {
                App.Log($"Başlatıcı ayarları okunamadı ({path}): {ex.Message}");
            }
            return new Prefs();
        }

        public void Save(string dir) {
            string path = Path.Combine(dir, FileName);
            try {
                // A failed write is only logged; the caller gets no signal.
                File.WriteAllText(path, JsonSerializer.Serialize(this, Json));
            } catch (Exception ex) {
                App.Log($"Başlatıcı ayarları yazılamadı ({path}): {ex.Message}");
            }
        }
    }
}
