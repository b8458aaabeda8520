/*
 * Opens the game settings window on startup and tells it whether a process named after the game's
 * product is already running.
 */
using System.Diagnostics;
using System.Windows;

namespace KryndorLauncher {
    public partial class App : Application {
        private void OnStartup(object sender, StartupEventArgs e) {
            // Oyun açıkken ayarlar yalnızca gösterilir
            bool gameRunning = Process.GetProcessesByName(UnityPlayerPrefs.ProductName).Length > 0;
            new GameSettingsWindow(gameRunning).Show();
        }
    }
}
