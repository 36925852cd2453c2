/*
 * Bulk edits on the selected rows of one kind. Pause and the text and URL edits all end in
 * EditRows. The text and URL edits first pass through EditText, which applies a string function to
 * each named column, can save the old text to the column's Bak twin, and writes back only the rows
 * that changed. Paste copies rows under new parents within one write transaction, or reads rows
 * from another database and adds them as new ones. A cut then marks the sources deleted, but only
 * once the copy has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.BLL.EditorDB
{
    public abstract partial class BKind<TModel, TEntity, TKind>
    {
        public static bool EditPause(TaskCommand aTask, DBKey aKey, List<long> aUuids, EPause aPause)
        {
            return EditDefault(aTask, aKey, aUuids, aPause, "Pause");
        }

        /// <summary>
        /// Applies aEdit to each named text column of each selected row. With aBackup the old
        /// text goes to the column's "Bak" twin where the row has one.
        /// </summary>
        protected static AdvEditResult EditText(TaskCommand aTask, DBKey aKey, List<long> aUuids, List<string> aColumns, bool aBackup, Func<string, string> aEdit)
        {
            List<string> tCols = aColumns ?? new List<string>();
            // Bak columns join the written list only where the row type has them; Set on a model
            // without the twin does nothing.
            List<string> tWrite = tCols.Concat(aBackup ? tCols.Select(c => c + "Bak").Where(c => Props(typeof(TEntity)).ContainsKey(c)) : new string[0]).ToList();
            return EditRows(aTask, aKey, aUuids, m =>
            {
                bool tChanged = false;
                foreach (string c in tCols)
                {
                    string tOld = Convert.ToString(Get(m, c)) ?? "";
                    string tNew = aEdit(tOld);
                    // Unchanged text is neither backed up nor counted; a row with no changed
                    // column returns false, so EditRows leaves it unwritten and out of the count.
                    if (tNew == tOld) continue;
                    if (aBackup) Set(m, c + "Bak", tOld);
                    Set(m, c, tNew);
                    tChanged = true;
                }
                return tChanged;
            }, tWrite.ToArray());
        }

        public static AdvEditResult WordReplace(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordReplaceEditModel aModel)
        {
            bool tCase = aModel.ROpt == EWordReplaceOpt.Case || aModel.ROpt == EWordReplaceOpt.CaseMatch;
            bool tWhole = aModel.ROpt == EWordReplaceOpt.Match || aModel.ROpt == EWordReplaceOpt.CaseMatch;
            // Whole-word mode anchors the given pattern to the full text, so "ab" matches "ab" but
            // not "abc".
            Regex tFind = new Regex(tWhole ? "^(?:" + aModel.FindString + ")$" : aModel.FindString ?? "", tCase ? RegexOptions.None : RegexOptions.IgnoreCase);
            // Dollar signs are doubled so the replacement goes in literally rather than as group
            // references; an empty find string leaves the text as it is.
            return EditText(aTask, aKey, aUuids, aModel.Coloums, aModel.NeedBackup,
                s => string.IsNullOrEmpty(aModel.FindString) ? s : tFind.Replace(s, (aModel.ReplaceString ?? "").Replace("$", "$$")));
        }

        public static AdvEditResult WordInsert(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordInsertEditModel aModel)
        {
            string i = aModel.InsertString ?? "";
            // Start prepends, End appends, and any other position puts the string on both sides.
            return EditText(aTask, aKey, aUuids, aModel.Coloums, aModel.NeedBackup,
                s => aModel.Post == EWordInsertPost.Start ? i + s : aModel.Post == EWordInsertPost.End ? s + i : i + s + i);
        }

        public static AdvEditResult WordDelete(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordDeleteEditModel aModel)
        {
            return EditText(aTask, aKey, aUuids, aModel.Coloums, aModel.NeedBackup, s => "");
        }

        public static AdvEditResult WordCommon(TaskCommand aTask, DBKey aKey, List<long> aUuids, WordCommonEditModel aModel)
        {
            return EditText(aTask, aKey, aUuids, aModel.Coloums, aModel.NeedBackup, s => aModel.CommonString ?? "");
        }

        public static AdvEditResult URLEdit(TaskCommand aTask, DBKey aKey, List<long> aUuids, URLEditModel aModel)
        {
            string u = aModel.URLString ?? "";
            // Any option other than the three named ones empties the column.
            return EditText(aTask, aKey, aUuids, aModel.Coloums, false, s =>
                aModel.URLOpt == EURLEditOpt.URLChange ? u
                : aModel.URLOpt == EURLEditOpt.Append ? s + u
                : aModel.URLOpt == EURLEditOpt.ParameterChange ? SetParameters(s, u)
                : "");
        }

        /// <summary> Sets each name=value of aPairs ("a=1&amp;b=2") in the query of aUrl, adding those it lacks. </summary>
        internal static string SetParameters(string aUrl, string aPairs)
        {
            foreach (string tPair in aPairs.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string tName = tPair.Split('=')[0];
                Regex tParam = new Regex(@"([?&])" + Regex.Escape(tName) + @"=[^&#]*");
                // Only the first occurrence is replaced, and its leading ? or & is kept.
                aUrl = tParam.IsMatch(aUrl) ? tParam.Replace(aUrl, m => m.Groups[1].Value + tPair, 1)
                    : aUrl + (aUrl.Contains("?") ? "&" : "?") + tPair;
            }
            return aUrl;
        }

        /// <summary>
        /// Pastes the copied or cut rows under each parent (none for plans); a cut then removes
        /// the sources. Rows from another account's database are read there and added here.
        /// </summary>
        public static bool Paste(TaskCommand aTask, DBKey aKey, List<long> aParents, CopyCutPasteModel aModel)
        {
            if (aModel == null || aModel.Indexs == null) return false;
            bool tCut = aModel.EditType == CopyCutPasteType.Cut;
            // Rows from another database are added here as new rows; their children are not copied
            // on this path.
            if (aModel.Key != null && !aModel.Key.Equals(aKey))
            {
                return AddRows(aTask, aKey, aParents, GetList(aModel.Key, aModel.Indexs))
                    && (!tCut || Delete(null, aModel.Key, aModel.Indexs));
            }
            // The cut's delete runs only if the whole write succeeded, and it marks the sources
            // deleted.
            return Write(aKey, (c, t) =>
            {
                // A null parent list gives one pass with parent 0, since plans have no parent.
                // Each source is copied, and then its children follow under the new uuid.
                foreach (long p in aParents ?? new List<long> { 0 })
                {
                    long[] tIds = ParentIds(c, p);
                    foreach (long s in aModel.Indexs) CopyChildren(c, t, s, CopyRow(c, t, s, tIds, false));
                }
            }) && (!tCut || Delete(null, aKey, aModel.Indexs));
        }

        public static bool Paste(TaskCommand aTask, DBKey aKey, CopyCutPasteModel aModel)
        {
            // Without parents the rows are pasted as plans.
            return Paste(aTask, aKey, null, aModel);
        }

        public static bool Add(TaskCommand aTask, DBKey aKey, List<long> aParents, TModel aModel)
        {
            return AddRows(aTask, aKey, aParents, new[] { aModel });
        }
    }
}
