/*
 * Holds a key and its modifier keys, which together describe one keyboard shortcut.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Editor.Application.Manager
{
    public class HotkeyModel
    {
        public System.Windows.Input.Key Key { get; set; }
        public ModifierKeys Modifier { get; set; }
    }
}
