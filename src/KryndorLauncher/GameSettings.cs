/*
 * Reads and writes the game's own settings through UnityPlayerPrefs under the game's key names,
 * and lists the screen sizes Windows reports. Load fills in a default for each value not yet
 * stored; callers change properties, then Save writes them all back. Booleans are stored as 1 or
 * 0. AvailableDisplayModes ignores stored values and asks user32 for each display mode in turn.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace KryndorLauncher {
    /// <summary>Oyunun kendi ayarları: oyunun Unity PlayerPrefs'inden (kayıt defteri) okunur ve oraya yazılır.</summary>
    public class GameSettings {
        // Unity'nin kendi anahtarları
        private const string WidthKey = "Screenmanager Resolution Width";
        private const string HeightKey = "Screenmanager Resolution Height";
        private const string ModeKey = "Screenmanager Fullscreen mode";
        /// <summary>
        /// Load treats any stored mode other than 3 as not windowed, so a stored 1 or 2 reads as
        /// false and the next Save writes 0.
        /// </summary>
        private const int ModeExclusive = 0, ModeWindowed = 3; // Unity FullScreenMode: ExclusiveFullScreen, Windowed

        public int ScreenWidth { get; set; }
        public int ScreenHeight { get; set; }
        public bool Windowed { get; set; }
        public bool VSync { get; set; }
        public bool Shadows { get; set; }
        public bool Bgm { get; set; }
        public bool Sfx { get; set; }
        public bool RememberId { get; set; }
        public bool RememberPassword { get; set; }

        public class DisplayMode {
            public int Width { get; set; }
            public int Height { get; set; }
        }

        /// <summary>
        /// An empty key gives 1280x720, exclusive mode, VSync, shadows and audio on, and nothing
        /// remembered, as RegistryTests checks.
        /// </summary>
        public static GameSettings Load() {
            return new GameSettings {
                ScreenWidth = UnityPlayerPrefs.GetInt(WidthKey, 1280),
                ScreenHeight = UnityPlayerPrefs.GetInt(HeightKey, 720),
                Windowed = UnityPlayerPrefs.GetInt(ModeKey, ModeExclusive) == ModeWindowed,
                VSync = GetBool("VSync", true),
                Shadows = GetBool("Shadows", true),
                Bgm = GetBool("Bgm", true),
                Sfx = GetBool("Sfx", true),
                RememberId = GetBool("RememberId", false),
                RememberPassword = GetBool("RememberPassword", false)
            };
        }

        /// <summary>
        /// All nine values are written every time, so a GameSettings built with new instead of Load
        /// would store a 0x0 resolution.
        /// </summary>
        public void Save() {
            UnityPlayerPrefs.SetInt(WidthKey, ScreenWidth);
            UnityPlayerPrefs.SetInt(HeightKey, ScreenHeight);
            UnityPlayerPrefs.SetInt(ModeKey, Windowed ? ModeWindowed : ModeExclusive);
            SetBool("VSync", VSync);
            SetBool("Shadows", Shadows);
            SetBool("Bgm", Bgm);
            SetBool("Sfx", Sfx);
            SetBool("RememberId", RememberId);
            SetBool("RememberPassword", RememberPassword);
        }

        /// <summary>
        /// Any nonzero stored int reads as true, so a stored 2 gives true.
        /// </summary>
        private static bool GetBool(string key, bool defaultValue) => UnityPlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;

        private static void SetBool(string key, bool value) => UnityPlayerPrefs.SetInt(key, value ? 1 : 0);

        /// <summary>Birincil ekranın Windows'taki modları: her genişlik x yükseklik bir kez, küçükten büyüğe.</summary>
        public static List<DisplayMode> AvailableDisplayModes() {
            List<DisplayMode> modes = new List<DisplayMode>();
            // EnumDisplaySettings reads dmSize to learn the size of the structure it fills.
            DEVMODE dm = new DEVMODE { dmSize = (short)Marshal.SizeOf(typeof(DEVMODE)) };
            // Mode numbers count up from 0 until the call returns false, and the same dm is reused
            // for each call.
            for (int i = 0; EnumDisplaySettings(null, i, ref dm); i++) {
                int w = dm.dmPelsWidth, h = dm.dmPelsHeight;
                // One size is reported once per refresh rate and colour depth, so 1920x1080 at 60
                // and 144 Hz adds a single entry.
                if (!modes.Exists(m => m.Width == w && m.Height == h))
                    modes.Add(new DisplayMode { Width = w, Height = h });
            }
            // Sorts by width first, then height: 1920x1080 comes before 1920x1200 and after
            // 1280x1024.
            modes.Sort((a, b) => a.Width != b.Width ? a.Width.CompareTo(b.Width) : a.Height.CompareTo(b.Height));
            return modes;
        }

        /// <summary>
        /// CharSet.Unicode binds to EnumDisplaySettingsW, which fills the DEVMODEW layout below.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern bool EnumDisplaySettings(string? deviceName, int modeNum, ref DEVMODE devMode);

        // user32'nin DEVMODEW yapısı (ekran alanları)
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct DEVMODE {
            /// <summary>
            /// These 32 UTF-16 chars are stored in place, which keeps the offsets of later fields
            /// in line with DEVMODEW.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmDeviceName;
            public short dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
            public int dmFields, dmPositionX, dmPositionY, dmDisplayOrientation, dmDisplayFixedOutput;
            public short dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public string dmFormName;
            public short dmLogPixels;
            public int dmBitsPerPel, dmPelsWidth, dmPelsHeight, dmDisplayFlags, dmDisplayFrequency;
            public int dmICMMethod, dmICMIntent, dmMediaType, dmDitherType, dmReserved1, dmReserved2, dmPanningWidth, dmPanningHeight;
        }
    }
}
