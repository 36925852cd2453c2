/*
 * Reads and writes editor settings as single values in INI files through IniFileHelper, each
 * stored under a section and key that share the same name. Most values are serialized to JSON text
 * with JsonHelper on save and deserialized on load, and the selected item is stored as plain
 * number text. The remark and IsCommon pairs take an optional path that falls back to
 * EditorConfig.AppSettingFilePath, while the other pairs always use
 * EditorConfig.EditorSettingFilePath. Loaders return null, or -1 for the selection, when the path
 * or stored text is empty or an exception occurs, and savers log and swallow errors. DeleteSetting
 * removes one key from a caller-given file.
 */
using System;
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.Config;
using Editor.Domain.Setting;
using Pro.Common;

namespace Editor.Application.Manager
{
    /// <summary>
    /// 设置管理类
    /// </summary>
    public class EditorSettingManager
    {
        /// <summary>
        /// 加在设置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<RemarkSetting> LoadRemarkSetting(string aPath = "")
        {
            try
            {
                // An empty aPath falls back to the application settings file; only if that is
                // empty too does the load give up with null.
                if (string.IsNullOrEmpty(aPath))
                {
                    aPath = EditorConfig.AppSettingFilePath;
                }
                if (string.IsNullOrEmpty(aPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(aPath);
                if (ini == null)
                {
                    return null;
                }
                // Section and key are both "EditorRemarkSetting"; a missing key yields the
                // string.Empty default, so "never saved" and "failed" both reach the caller as
                // null.
                string lvSetData = ini.ReadString("EditorRemarkSetting", "EditorRemarkSetting", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // The stored text is a JSON array of RemarkSetting; if JsonHelper.Deserialize
                // throws on malformed text, the catch below logs it and returns null.
                return JsonHelper.Deserialize<List<RemarkSetting>>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        /// <param name="aPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveRemarkSetting(List<RemarkSetting> aValue, string aPath = "")
        {
            try
            {
                // Uses the same fallback as LoadRemarkSetting, so calling both with the same aPath
                // argument (or none) touches the same file.
                if (string.IsNullOrEmpty(aPath))
                {
                    aPath = EditorConfig.AppSettingFilePath;
                }
                if (string.IsNullOrEmpty(aPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(aPath);
                if (ini == null)
                {
                    return;
                }
                // aValue is handed to JsonHelper without a null check; whatever text it produces
                // is what LoadRemarkSetting later parses.
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // Overwrites any earlier value; the section and key must stay identical to those
                // read in LoadRemarkSetting, or saved settings are no longer found.
                ini.WriteString("EditorRemarkSetting", "EditorRemarkSetting", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在是否提交
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static List<long> LoadIsCommonSetting(string aPath = "")
        {
            try
            {
                // Same path fallback as the remark pair: an empty aPath means
                // EditorConfig.AppSettingFilePath.
                if (string.IsNullOrEmpty(aPath))
                {
                    aPath = EditorConfig.AppSettingFilePath;
                }
                if (string.IsNullOrEmpty(aPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(aPath);
                if (ini == null)
                {
                    return null;
                }
                // Stored under the "EditorIsCommon" section and key; empty or missing text returns
                // null rather than an empty list.
                string lvSetData = ini.ReadString("EditorIsCommon", "EditorIsCommon", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // The value is a JSON array of long ids, so a list holding 3 and 7 round-trips as
                // JSON array text back into a List<long> of 3 and 7.
                return JsonHelper.Deserialize<List<long>>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存是否提交
        /// </summary>
        /// <param name="aPath"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveIsCommonSetting(List<long> aValue, string aPath = "")
        {
            try
            {
                if (string.IsNullOrEmpty(aPath))
                {
                    aPath = EditorConfig.AppSettingFilePath;
                }
                if (string.IsNullOrEmpty(aPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(aPath);
                if (ini == null)
                {
                    return;
                }
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // Writes the serialized id list to the key that LoadIsCommonSetting reads.
                ini.WriteString("EditorIsCommon", "EditorIsCommon", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在选中的
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static long LoadIsSelectSetting()
        {
            try
            {
                // Unlike the two pairs above, this takes no path argument and always reads the
                // editor settings file.
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    // -1 is the "no selection" result for an empty path, an empty stored value and
                    // any exception alike.
                    return -1;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return -1;
                }
                string lvSetData = ini.ReadString("EditorIsSelect", "EditorIsSelect", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return -1;
                }
                // The text was written by SaveIsSelectSetting as the decimal form of a long, for
                // example 42 stored as "42" and converted back to 42 here.
                return MyConvert.ToLong(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return -1;
            }
        }

        /// <summary>
        /// 保存选中的
        /// </summary>
        /// <param name="aValue"></param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveIsSelectSetting(long aValue)
        {
            try
            {
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return;
                }
                // Stored as plain text, not JSON; saving -1 writes "-1", which loads back as -1
                // and so looks the same as nothing stored.
                string lvSetData = aValue.ToString();
                ini.WriteString("EditorIsSelect", "EditorIsSelect", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在快捷键
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static HotkeySetting LoadHotkeySetting()
        {
            try
            {
                // Hotkeys always live in the editor settings file under section and key
                // "EditorHotkey".
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return null;
                }
                string lvSetData = ini.ReadString("EditorHotkey", "EditorHotkey", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // The stored value is a single JSON object, so a parse failure logged by the catch
                // returns null, the same as a missing entry.
                return JsonHelper.Deserialize<HotkeySetting>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存快捷键
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveHotkeySetting(HotkeySetting aValue)
        {
            try
            {
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return;
                }
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // Replaces the whole hotkey object at once; there is no per-key merge with what
                // was stored before.
                ini.WriteString("EditorHotkey", "EditorHotkey", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在文件上传
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static UploadSetting LoadUploadSetting()
        {
            try
            {
                // Upload settings use the editor settings file, section and key "EditorUpload".
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return null;
                }
                string lvSetData = ini.ReadString("EditorUpload", "EditorUpload", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // A missing entry and an exception both give null, so callers need their own
                // defaults.
                return JsonHelper.Deserialize<UploadSetting>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存文件上传
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveUploadSetting(UploadSetting aValue)
        {
            try
            {
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return;
                }
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // Writes to the same "EditorUpload" section and key that LoadUploadSetting reads.
                ini.WriteString("EditorUpload", "EditorUpload", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在下载文件格式选择
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DownloadSelectSetting LoadDownloadSelectSetting()
        {
            try
            {
                // The download format choice uses section and key "EditorDownload" in the editor
                // settings file.
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return null;
                }
                string lvSetData = ini.ReadString("EditorDownload", "EditorDownload", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // Deserializes one DownloadSelectSetting object from the stored JSON text.
                return JsonHelper.Deserialize<DownloadSelectSetting>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存下载文件格式选择
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveDownloadSelectSetting(DownloadSelectSetting aValue)
        {
            try
            {
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return;
                }
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // Overwrites the whole stored DownloadSelectSetting; its section and key match
                // those in LoadDownloadSelectSetting.
                ini.WriteString("EditorDownload", "EditorDownload", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在编辑器配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static EditorConfigSetting LoadEditorConfigSetting()
        {
            try
            {
                // The editor configuration uses section and key "EditorConfigData" in the editor
                // settings file.
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return null;
                }
                string lvSetData = ini.ReadString("EditorConfigData", "EditorConfigData", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // Null here means no usable stored configuration, whether the entry is absent or
                // an exception occurred.
                return JsonHelper.Deserialize<EditorConfigSetting>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存编辑器配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveEditorConfigSetting(EditorConfigSetting aValue)
        {
            try
            {
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return;
                }
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // Replaces the stored configuration object as a whole under "EditorConfigData".
                ini.WriteString("EditorConfigData", "EditorConfigData", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 加在编辑器去重词配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DelRepeatKeywordSetting LoadDelRepeatKeywordSetting()
        {
            try
            {
                // The duplicate-keyword settings use section and key
                // "EditorSetDelRepeatKeywordData" in the editor settings file.
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return null;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return null;
                }
                string lvSetData = ini.ReadString("EditorSetDelRepeatKeywordData", "EditorSetDelRepeatKeywordData", string.Empty);
                if (string.IsNullOrEmpty(lvSetData))
                {
                    return null;
                }
                // Deserializes one DelRepeatKeywordSetting object; missing text or an exception
                // gives null.
                return JsonHelper.Deserialize<DelRepeatKeywordSetting>(lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
                return null;
            }
        }

        /// <summary>
        /// 保存编辑器去重词配置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void SaveDelRepeatKeywordSetting(DelRepeatKeywordSetting aValue)
        {
            try
            {
                string lvPath = EditorConfig.EditorSettingFilePath;
                if (string.IsNullOrEmpty(lvPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(lvPath);
                if (ini == null)
                {
                    return;
                }
                string lvSetData = JsonHelper.SerializeObject(aValue);
                // The section and key text must match LoadDelRepeatKeywordSetting exactly, since a
                // mismatch would hide previously saved values.
                ini.WriteString("EditorSetDelRepeatKeywordData", "EditorSetDelRepeatKeywordData", lvSetData);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }

        /// <summary>
        /// 删除设置
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void DeleteSetting(string aPath, string Section, string Ident)
        {
            try
            {
                // There is no fallback path here, so the caller must name the file; for example,
                // to clear the hotkeys pass EditorConfig.EditorSettingFilePath with "EditorHotkey"
                // as both Section and Ident.
                if (string.IsNullOrEmpty(aPath))
                {
                    return;
                }
                IniFileHelper ini = new IniFileHelper(aPath);
                if (ini == null)
                {
                    return;
                }
                // After the key is deleted, the matching loader reads string.Empty and returns
                // null, or -1 for the selection.
                ini.DeleteKey(Section, Ident);
            }
            catch (Exception error)
            {
                LogHelper.Log.Print.Error(error);
            }
        }
    }
}
