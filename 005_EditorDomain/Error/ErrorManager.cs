using System.Collections.Generic;
using Editor.Domain.Common;

namespace Editor.Domain.Error
{
    /// <summary>
    /// 错误管理: the message of a check's error code (the codes the edit windows raise and the
    /// ones the checks store in ErrorCode, ConflictsStatus and RepeatStatus).
    /// </summary>
    public static class ErrorManager
    {
        private static readonly Dictionary<long, string> mMessages = new Dictionary<long, string>
        {
            { 901259, "否定关键词与精确否定关键词重复" },
            { 901272, "IP不能为空" },
            { 901273, "IP格式不正确" },
            { 901274, "排除IP数量超过上限" },
            { 901441, "否定关键词数量超过上限" },
            { 901442, "精确否定关键词数量超过上限" },
            { 901443, "否定关键词长度不能超过40个字节" },
            { 901444, "精确否定关键词长度不能超过40个字节" }
        };

        /// <summary> The error of aCode; 0 is no error. A code without a message shows the code. </summary>
        public static ValidResult GetValidationResult(long aCode)
        {
            string lMessage;
            if (!mMessages.TryGetValue(aCode, out lMessage))
                lMessage = aCode == 0 ? string.Empty : "错误码: " + aCode;
            return new ValidResult { IsError = aCode != 0, Message = lMessage };
        }
    }
}
