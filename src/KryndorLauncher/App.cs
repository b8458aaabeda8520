using System;
using System.IO;

namespace KryndorLauncher {
    public partial class App {
        /// <summary>Başlatıcının çalıştığı klasör: başlatıcı oyunun kurulum klasöründe durur.</summary>
        public static string InstallDir { get; } = AppContext.BaseDirectory;

        /// <summary>Oyunun bir sonraki açılışı için başlatıcı ayarları.</summary>
        public static Prefs Prefs { get; } = Prefs.Load(InstallDir);

        /// <summary>Kurulum klasöründeki launcher.log dosyasına zaman damgalı bir satır ekler; hiç hata fırlatmaz.</summary>
        public static void Log(string message) {
            // Log is called from the catch blocks in Prefs, so a failed log write (locked file,
            // read-only folder) must not throw from inside that error handling.
            try {
                File.AppendAllText(Path.Combine(InstallDir, "launcher.log"),
                    DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + message + Environment.NewLine);
            } catch {
            }
        }
    }
}
