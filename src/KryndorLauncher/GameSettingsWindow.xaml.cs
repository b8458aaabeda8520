/*
 * Lets the user view and edit game settings from the launcher. The constructor loads the stored
 * settings and the display modes, sets the localized texts, then fills the controls from those
 * settings and from App.Prefs. OnSave copies the control states back into the GameSettings object
 * and saves it. It then writes the next-launch values to App.Prefs and saves them under
 * App.InstallDir. When gameRunning is true, the body and save button are disabled and OnSave
 * returns at once, so nothing is written.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace KryndorLauncher {
    public partial class GameSettingsWindow : Window {
        private readonly bool _readOnly;
        private readonly GameSettings _settings;
        private readonly List<GameSettings.DisplayMode> _modes;
        /// <summary>
        /// Snapshots of VSync and shadows taken at the end of FillValues; OnSave compares against
        /// them so the pending prefs flags change only when the user toggled the box.
        /// </summary>
        private bool _vsync0;
        private bool _shadow0;

        public GameSettingsWindow(bool gameRunning) {
            InitializeComponent();
            _readOnly = gameRunning;
            _settings = GameSettings.Load();
            _modes = GameSettings.AvailableDisplayModes();
            ApplyTexts();
            FillValues();
            // Attached after FillValues, so the initial fill does not fire these handlers.
            // Unchecking the ID box clears and disables the password box; checking it again only
            // re-enables it.
            RememberIdCheck.Checked += (s, e) => { RememberPwCheck.IsEnabled = true; };
            RememberIdCheck.Unchecked += (s, e) => {
                RememberPwCheck.IsChecked = false; RememberPwCheck.IsEnabled = false;
            };
            if (_readOnly) {
                Body.IsEnabled = false; SaveButton.IsEnabled = false;
                StatusText.Text = Strings.T("gset.gameRunning");
            }
        }

        private void ApplyTexts() {
            Title = Strings.T("gset.title");
            HintText.Text = Strings.T("gset.hint");
            GraphicsLabel.Text = Strings.T("gset.graphics");
            ResolutionLabel.Text = Strings.T("gset.resolution");
            ModeLabel.Text = Strings.T("gset.screenMode");
            ((ComboBoxItem)ModeCombo.Items[0]).Content = Strings.T("gset.mode.exclusive");
            ((ComboBoxItem)ModeCombo.Items[1]).Content = Strings.T("gset.mode.windowed");
            VSyncCheck.Content = Strings.T("gset.vsync");
            ShadowsCheck.Content = Strings.T("gset.shadowsOn");
            PresetLabel.Text = Strings.T("gset.preset");
            ScaleLabel.Text = Strings.T("gset.scale");
            FpsLabel.Text = Strings.T("gset.fps");
            SafeModeCheck.Content = Strings.T("gset.safemode");
            GraphicsHint.Text = Strings.T("gset.graphicsHint");
            AudioLabel.Text = Strings.T("gset.audio");
            BgmCheck.Content = Strings.T("gset.bgmOn");
            SfxCheck.Content = Strings.T("gset.sfxOn");
            LoginLabel.Text = Strings.T("gset.login");
            RememberIdCheck.Content = Strings.T("gset.rememberId");
            RememberPwCheck.Content = Strings.T("gset.rememberPw");
            RememberPwHint.Text = Strings.T("gset.rememberPwHint");
            SaveButton.Content = Strings.T("btn.save");
            CloseButton.Content = Strings.T("btn.close");
        }

        /// <summary>
        /// Rebuilds every combo from scratch and selects the items matching the stored settings and
        /// the pending prefs.
        /// </summary>
        private void FillValues() {
            ResolutionCombo.Items.Clear();
            int sel = -1;
            for (int i = 0; i < _modes.Count; i++) {
                GameSettings.DisplayMode m = _modes[i];
                ResolutionCombo.Items.Add(new ComboBoxItem {
                    Content = m.Width + " x " + m.Height,
                    Tag = m
                });
                // The first matching mode wins if the list holds duplicates.
                if (sel < 0 && m.Width == _settings.ScreenWidth && m.Height == _settings.ScreenHeight)
                    sel = i;
            }
            // The saved size is not among the listed modes, so it is appended with a "(*)" marker
            // and selected. Saving without touching the combo then keeps it; for example, with
            // three listed modes it lands at index 3.
            if (sel < 0) {
                GameSettings.DisplayMode cur = new GameSettings.DisplayMode {
                    Width = _settings.ScreenWidth, Height = _settings.ScreenHeight
                };
                _modes.Add(cur);
                ResolutionCombo.Items.Add(new ComboBoxItem {
                    Content = cur.Width + " x " + cur.Height + " (*)", Tag = cur
                });
                sel = _modes.Count - 1;
            }
            ResolutionCombo.SelectedIndex = sel;
            ModeCombo.SelectedIndex = _settings.Windowed ? 1 : 0;
            VSyncCheck.IsChecked = _settings.VSync;
            ShadowsCheck.IsChecked = _settings.Shadows;
            BgmCheck.IsChecked = _settings.Bgm;
            SfxCheck.IsChecked = _settings.Sfx;
            RememberIdCheck.IsChecked = _settings.RememberId;
            // The password box shows checked only when the ID is also remembered, whatever the
            // stored password flag says.
            RememberPwCheck.IsChecked = _settings.RememberId && _settings.RememberPassword;
            RememberPwCheck.IsEnabled = _settings.RememberId;
            // Grafik önceliği (bir sonraki oyun açılışı)
            Prefs p = App.Prefs;
            PresetCombo.Items.Clear();
            PresetCombo.Items.Add(new ComboBoxItem { Content = Strings.T("gset.keep"), Tag = "" });
            foreach (string key in new string[] { "cokdusuk", "dusuk", "orta", "yuksek", "ultra" }) {
                PresetCombo.Items.Add(new ComboBoxItem { Content = Strings.T("gset.preset." + key), Tag = key });
            }
            string[] tags = { "", "cokdusuk", "dusuk", "orta", "yuksek", "ultra" };
            // The tag array mirrors the item order. A null or unknown pending preset gives IndexOf
            // -1, which Math.Max turns into 0, the keep item.
            PresetCombo.SelectedIndex = Math.Max(0, Array.IndexOf(tags, p.pendingGraphics ?? ""));
            ScaleCombo.Items.Clear();
            ScaleCombo.Items.Add(new ComboBoxItem { Content = Strings.T("gset.keep"), Tag = 0 });
            for (int v = 50; v <= 100; v += 10) {
                ScaleCombo.Items.Add(new ComboBoxItem { Content = v + " %", Tag = v });
            }
            // Items are keep, 50, 60 … 100, so a stored 70 gives (70-50)/10+1 = 3, the 70 % item.
            // Values below 50, including the 0 written for keep, select keep.
            ScaleCombo.SelectedIndex = p.pendingRenderScale >= 50
                ? (p.pendingRenderScale - 50) / 10 + 1 : 0;
            // Kare hızı sınırı (bir sonraki oyun açılışı)
            FpsCombo.Items.Clear();
            // The FPS tags use -1 for keep and 0 for unlimited; OnSave writes these same values
            // back.
            FpsCombo.Items.Add(new ComboBoxItem { Content = Strings.T("gset.keep"), Tag = -1 });
            foreach (int f in new int[] { 30, 60, 120, 144, 165, 240 }) {
                FpsCombo.Items.Add(new ComboBoxItem { Content = f + " fps", Tag = f });
            }
            FpsCombo.Items.Add(new ComboBoxItem { Content = Strings.T("gset.fps.unlimited"), Tag = 0 });
            FpsCombo.SelectedIndex = 0;
            // Selects the item whose tag equals the pending cap. A value that matches no item
            // leaves keep selected.
            for (int q = 0; q < FpsCombo.Items.Count; q++) {
                if ((int)((ComboBoxItem)FpsCombo.Items[q]).Tag == p.pendingFpsCap) FpsCombo.SelectedIndex = q;
            }
            SafeModeCheck.IsChecked = p.safeModeNext;
            _vsync0 = _settings.VSync;
            _shadow0 = _settings.Shadows;
        }

        private void OnSave(object sender, RoutedEventArgs e) {
            if (_readOnly) return;
            // If nothing is selected, the stored width and height stay unchanged.
            if (ResolutionCombo.SelectedItem is ComboBoxItem ri &&
                ri.Tag is GameSettings.DisplayMode mode) {
                _settings.ScreenWidth = mode.Width;
                _settings.ScreenHeight = mode.Height;
            }
            _settings.Windowed = ModeCombo.SelectedIndex == 1;
            _settings.VSync = VSyncCheck.IsChecked == true;
            _settings.Shadows = ShadowsCheck.IsChecked == true;
            _settings.Bgm = BgmCheck.IsChecked == true;
            _settings.Sfx = SfxCheck.IsChecked == true;
            _settings.RememberId = RememberIdCheck.IsChecked == true;
            // This is false whenever the ID box is unchecked, because its Unchecked handler clears
            // it.
            _settings.RememberPassword = RememberPwCheck.IsChecked == true;
            _settings.Save();
            Prefs p = App.Prefs;
            // An empty tag, or no selection, stores "" as keep.
            p.pendingGraphics = (PresetCombo.SelectedItem as ComboBoxItem)?.Tag as string ?? "";
            p.pendingRenderScale = (ScaleCombo.SelectedItem as ComboBoxItem)?.Tag is int v ? v : 0;
            p.pendingFpsCap = (FpsCombo.SelectedItem as ComboBoxItem)?.Tag is int f ? f : -1;
            p.safeModeNext = SafeModeCheck.IsChecked == true;
            // Written as 1 or 0 only when the box differs from its loaded value; otherwise the
            // existing pending value is left as it is.
            if (_settings.VSync != _vsync0)
                p.pendingVSync = _settings.VSync ? (byte)1 : (byte)0;
            if (_settings.Shadows != _shadow0)
                p.pendingCharShadow = _settings.Shadows ? (byte)1 : (byte)0;
            // GameSettings is saved before the prefs, so a failure here still leaves the main
            // settings written.
            p.Save(App.InstallDir);
            StatusText.Text = Strings.T("gset.saved");
            Close();
        }

        private void OnClose(object sender, RoutedEventArgs e) { Close(); }
    }
}
