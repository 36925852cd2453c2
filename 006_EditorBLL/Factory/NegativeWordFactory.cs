/*
 * Maps negative words to uuids of the account's negative word table and back. Asking for an
 * unknown word inserts its row first, under a lock, so a word is not added twice.
 */
using System.Collections.Generic;
using System.Linq;
using Editor.BLL.EditorDB;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;
using Editor.Domain.SQL.Enum;
using Editor.Domain.SQL.Model;

namespace Editor.BLL.Factory
{
    /// <summary>
    /// The account's negative words by uuid: the editor hands words around as uuids of the
    /// negative word table, which gains a row the first time a word is asked for.
    /// </summary>
    public static class NegativeWordFactory
    {
        public static long GetNegativeUUID(DBKey aKey, string aWord) { return NegativeWords.Uuid(aKey, aWord); }

        public static string GetNegativeWord(DBKey aKey, long aUuid) { return NegativeWords.Word(aKey, aUuid); }
    }

    /// <summary>
    /// Level 0: the rows hang under no parent, so they are added with no parent list and no task.
    /// </summary>
    internal class NegativeWords : BKind<JW_NegativeWord, JW_NegativeWord, NegativeWords>
    {
        protected override object Dal => DalFactory.EditorDB.NegativeWord;
        protected override int Level => 0;
        private static readonly object sLock = new object();

        internal static long Uuid(DBKey aKey, string aWord)
        {
            // One lock for all accounts, so two callers asking for the same new word cannot both
            // insert it.
            lock (sLock)
            {
                List<SqlWhere> tWheres = new List<SqlWhere> { D.GetWhereEqual(ESqlConnectionSign.And, MainColumn, aWord) };
                JW_NegativeWord tRow = Read(aKey, c => GetList(c, tWheres)).FirstOrDefault();
                if (tRow == null)
                {
                    tRow = new JW_NegativeWord();
                    Set(tRow, MainColumn, aWord);
                    AddRows(null, aKey, null, new[] { tRow });
                }
                return (long)Get(tRow, "UUID");
            }
        }

        internal static string Word(DBKey aKey, long aUuid)
        {
            JW_NegativeWord tRow = GetByIndex(aKey, aUuid);
            // Null when no row has that uuid.
            return tRow == null ? null : (string)Get(tRow, MainColumn);
        }
    }
}
