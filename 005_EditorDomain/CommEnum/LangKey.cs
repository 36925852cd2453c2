/*
 * Keys for interface texts: Generic_ copy, cut and paste messages, delete and restore prompts,
 * schedule, region, negative word and excluded IP labels, tab prompts and a file filter. Values
 * follow declaration order from 0, so inserting a member renumbers those after it.
 */
namespace Editor.Domain.CommEnum
{
    /// <summary> 界面文字的键 </summary>
    public enum LangKey
    {
        Generic_CancelTheOperation,
        Generic_CopyData,
        Generic_CopySuccess,
        Generic_CopyFaild,
        Generic_CutData,
        Generic_CutSuccess,
        Generic_CutFaild,
        Generic_PasteData,
        Generic_PasteSuccess,
        Generic_PasteFaild,
        IsAllXTip,
        DeleteMessage,
        DeleteMessageDesc,
        RestoreMessage,
        RestoreMessageDesc,
        AdvancedSchedule,
        RegionsRange,
        NegativeWord,
        exclude_ip_address,
        Plan_Create_ExcludeIpsTitle,
        RelevantContentCount,
        TabGroupPromptField,
        TabIdeaPromptField,
        TabKeywordPromptField,
        TxtPromptSupportedFieldUnit,
        FileFilterTxt
    }
}
