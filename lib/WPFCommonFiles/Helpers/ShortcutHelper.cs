namespace WPFCommonFiles.Helpers
{
    using System.Collections.Generic;
    using System.Windows.Input;

    /// <summary>
    /// Reads the key of a key press and writes a keystroke as text, such as "Ctrl+Shift+S".
    /// </summary>
    public static class ShortcutHelper
    {
        private static readonly Dictionary<Key, string> KeyNames = new Dictionary<Key, string>
        {
            { Key.D0, "0" }, { Key.D1, "1" }, { Key.D2, "2" }, { Key.D3, "3" }, { Key.D4, "4" },
            { Key.D5, "5" }, { Key.D6, "6" }, { Key.D7, "7" }, { Key.D8, "8" }, { Key.D9, "9" },
            { Key.Return, "Enter" }, { Key.Escape, "Esc" }, { Key.Back, "Backspace" }, { Key.Next, "PageDown" },
            { Key.Prior, "PageUp" }, { Key.OemPlus, "+" }, { Key.OemMinus, "-" }, { Key.OemComma, "," },
            { Key.OemPeriod, "." }, { Key.Oem2, "/" }, { Key.Oem1, ";" }, { Key.Oem7, "'" },
            { Key.OemOpenBrackets, "[" }, { Key.Oem6, "]" }, { Key.Oem5, "\\" }, { Key.Oem3, "`" }
        };

        /// <summary>
        /// The key that was pressed: with Alt held it is the system key, and during IME input the
        /// key that the IME processed.
        /// </summary>
        public static Key GetKey(KeyEventArgs e)
        {
            switch (e.Key)
            {
                case Key.System:
                    return e.SystemKey;
                case Key.ImeProcessed:
                    return e.ImeProcessedKey;
                case Key.DeadCharProcessed:
                    return e.DeadCharProcessedKey;
                default:
                    return e.Key;
            }
        }

        /// <summary>
        /// The modifiers in the order Ctrl, Alt, Shift, Win, then the key unless it is itself a
        /// modifier, joined by "+".
        /// </summary>
        public static string KeystrokeToString(Key key, ModifierKeys modifiers)
        {
            var parts = new List<string>();
            if (modifiers.HasFlag(ModifierKeys.Control))
            {
                parts.Add("Ctrl");
            }

            if (modifiers.HasFlag(ModifierKeys.Alt))
            {
                parts.Add("Alt");
            }

            if (modifiers.HasFlag(ModifierKeys.Shift))
            {
                parts.Add("Shift");
            }

            if (modifiers.HasFlag(ModifierKeys.Windows))
            {
                parts.Add("Win");
            }

            if (!IsModifierKey(key))
            {
                parts.Add(KeyNames.TryGetValue(key, out var name) ? name : key.ToString());
            }

            return string.Join("+", parts);
        }

        private static bool IsModifierKey(Key key) =>
            key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftAlt || key == Key.RightAlt ||
            key == Key.LeftShift || key == Key.RightShift || key == Key.LWin || key == Key.RWin || key == Key.None;
    }
}
