/*
 * Maps each interface text key to a single fixed Chinese string held in a static dictionary that
 * is built once for the process. Both lookups read the same table.
 */
using System.Collections.Generic;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.Domain.Lang
{
    /// <summary> 界面文字: the text of a key. The editor has one language, the same for every account. </summary>
    public static class LangModelHelper
    {
        /// <summary>
        /// Entries with {0} and {1} are composite format strings: string.Format on the IP-exclusion
        /// title with 3 and 200 gives IP排除（3/200）.
        /// </summary>
        private static readonly Dictionary<LangKey, string> mTexts = new Dictionary<LangKey, string>
        {
            { LangKey.Generic_CancelTheOperation, "操作已取消" },
            { LangKey.Generic_CopyData, "复制数据" },
            { LangKey.Generic_CopySuccess, "复制成功" },
            { LangKey.Generic_CopyFaild, "复制失败" },
            { LangKey.Generic_CutData, "剪切数据" },
            { LangKey.Generic_CutSuccess, "剪切成功" },
            { LangKey.Generic_CutFaild, "剪切失败" },
            { LangKey.Generic_PasteData, "粘贴数据" },
            { LangKey.Generic_PasteSuccess, "粘贴成功" },
            { LangKey.Generic_PasteFaild, "粘贴失败" },
            { LangKey.IsAllXTip, "没有选中数据，是否对全部数据执行？" },
            { LangKey.DeleteMessage, "确定删除选中的数据？" },
            { LangKey.DeleteMessageDesc, "删除确认" },
            { LangKey.RestoreMessage, "确定还原选中的数据？" },
            { LangKey.RestoreMessageDesc, "还原确认" },
            { LangKey.AdvancedSchedule, "推广时段" },
            { LangKey.RegionsRange, "推广地域" },
            { LangKey.NegativeWord, "否定关键词" },
            { LangKey.exclude_ip_address, "IP排除" },
            { LangKey.Plan_Create_ExcludeIpsTitle, "IP排除（{0}/{1}）" },
            { LangKey.RelevantContentCount, "否定关键词（{0}）精确否定关键词（{1}）" },
            { LangKey.TabGroupPromptField, "替换同名单元" },
            { LangKey.TabIdeaPromptField, "替换同名创意" },
            { LangKey.TabKeywordPromptField, "替换同名关键词" },
            { LangKey.TxtPromptSupportedFieldUnit, "支持的字段：{0}" },
            { LangKey.FileFilterTxt, "文本文件(*.txt)|*.txt" }
        };

        public static string GetUiLangByKey(LangKey aKey)
        {
            // The dictionary indexer throws KeyNotFoundException for a LangKey not listed above,
            // so a new key needs an entry here before any call uses it.
            return mTexts[aKey];
        }

        /// <summary> The text for the account of aDBKey. </summary>
        public static string GetUiLangByKey(DBKey aDBKey, LangKey aKey)
        {
            // aDBKey is not read, so two accounts asking for the same aKey get the same string.
            return GetUiLangByKey(aKey);
        }
    }
}
