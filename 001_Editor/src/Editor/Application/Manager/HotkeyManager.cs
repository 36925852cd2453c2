/*
 * Keeps a process-wide table of named keyboard shortcuts in a static concurrent dictionary keyed
 * by command name. LoadConfig fills the table with seven fixed Ctrl-key bindings, and GetHotkey
 * looks names up in it afterwards. LoadConfig must run first, or every lookup returns null. Both
 * methods catch any exception, log it, and return normally instead of rethrowing.
 */
using System;
using System.Collections.Concurrent;

namespace Editor.Application.Manager
{
    public class HotkeyManager
    {
        /// <summary>
        /// Shared by all callers and never cleared here; because the field is public, other code
        /// can add or replace bindings directly.
        /// </summary>
        public static ConcurrentDictionary<string, HotkeyModel> mDicHotkey = new ConcurrentDictionary<string, HotkeyModel>();

        public static void LoadConfig(string aUserIndex)
        {
            try
            {
                // Indexer assignment adds or overwrites, so calling LoadConfig again resets these
                // seven names to their Ctrl-based defaults without creating duplicates.
                mDicHotkey["精简"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.A,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };
                mDicHotkey["单行"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.Insert,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };
                mDicHotkey["删除行"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.Delete,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };
                mDicHotkey["格式化"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.R,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };
                mDicHotkey["复制"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.C,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };
                mDicHotkey["粘贴"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.V,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };
                mDicHotkey["剪切"] = new HotkeyModel()
                {
                    Key = System.Windows.Input.Key.X,
                    Modifier = System.Windows.Input.ModifierKeys.Control
                };

            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
            }
        }

        public static HotkeyModel GetHotkey(string aName)
        {
            try
            {
                // A null aName makes ContainsKey throw; the catch below turns that into a logged
                // error and a null result.
                if (mDicHotkey.ContainsKey(aName))
                {
                    return mDicHotkey[aName];
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                LogHelper.Log.Print.Error(ex);
                return null;
            }
        }
    }
}
