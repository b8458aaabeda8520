/*
 * Holds the launcher's fixed Turkish UI texts in one dictionary keyed by dotted names: gset for
 * the game settings window and btn for buttons. T returns the text for a key, or the key itself
 * when it is absent, so a mistyped key appears on screen as raw text rather than throwing. Lookups
 * are case-sensitive because the dictionary uses the default string comparer.
 */
using System.Collections.Generic;

namespace KryndorLauncher {
    /// <summary>Başlatıcının Türkçe metinleri.</summary>
    public static class Strings {
        /// <summary>
        /// Filled once when the class is initialized and afterwards only read through T. The
        /// gset.preset entries use the same five names that Prefs.pendingGraphics stores.
        /// </summary>
        private static readonly Dictionary<string, string> Texts = new Dictionary<string, string> {
            ["gset.title"] = "Oyun Ayarları",
            ["gset.hint"] = "Bu ayarlar oyunun bir sonraki açılışında geçerli olur.",
            ["gset.gameRunning"] = "Oyun açıkken ayarlar değiştirilemez. Değiştirmek için önce oyunu kapatın.",
            ["gset.graphics"] = "Grafik",
            ["gset.resolution"] = "Çözünürlük",
            ["gset.screenMode"] = "Ekran modu",
            ["gset.mode.exclusive"] = "Tam ekran",
            ["gset.mode.windowed"] = "Pencere",
            ["gset.vsync"] = "Dikey eşitleme (VSync)",
            ["gset.shadowsOn"] = "Gölgeler açık",
            ["gset.preset"] = "Grafik önceliği (bir sonraki açılış)",
            ["gset.preset.cokdusuk"] = "Çok düşük",
            ["gset.preset.dusuk"] = "Düşük",
            ["gset.preset.orta"] = "Orta",
            ["gset.preset.yuksek"] = "Yüksek",
            ["gset.preset.ultra"] = "Ultra",
            ["gset.keep"] = "Değiştirme",
            ["gset.scale"] = "Çizim ölçeği (bir sonraki açılış)",
            ["gset.fps"] = "Kare hızı sınırı (bir sonraki açılış)",
            ["gset.fps.unlimited"] = "Sınırsız",
            ["gset.safemode"] = "Bir sonraki açılışta güvenli modda başlat",
            ["gset.graphicsHint"] = "Oyun düzgün açılmıyorsa güvenli modu ya da daha düşük bir grafik önceliğini deneyin.",
            ["gset.audio"] = "Ses",
            ["gset.bgmOn"] = "Müzik açık",
            ["gset.sfxOn"] = "Ses efektleri açık",
            ["gset.login"] = "Giriş",
            ["gset.rememberId"] = "Kullanıcı adımı hatırla",
            ["gset.rememberPw"] = "Şifremi hatırla",
            ["gset.rememberPwHint"] = "Şifre yalnızca kullanıcı adı hatırlanıyorsa hatırlanır. Ortak bilgisayarlarda açmayın.",
            ["gset.saved"] = "Ayarlar kaydedildi.",
            ["btn.save"] = "Kaydet",
            ["btn.close"] = "Kapat"
        };

        /// <summary>Anahtarın Türkçe metni; bilinmeyen anahtar için anahtarın kendisi.</summary>
        public static string T(string key) => Texts.TryGetValue(key, out string? text) ? text : key;
    }
}
