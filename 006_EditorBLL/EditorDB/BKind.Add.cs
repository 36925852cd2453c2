using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using Editor.Domain.Common;
using Editor.Domain.EditorDB;

namespace Editor.BLL.EditorDB
{
    public abstract partial class BKind<TModel, TEntity, TKind>
    {
        /// <summary> A new row's defaults: added locally, text fields empty rather than null. </summary>
        public static void SetAddDefault(DBKey aKey, TModel aModel)
        {
            Set(aModel, "LocalStatus", EditLocalStatus.Added);
            foreach (var p in Props(typeof(TModel)).Values)
                if (p.PropertyType == typeof(string) && p.CanWrite && p.GetValue(aModel) == null) p.SetValue(aModel, "");
        }

        /// <summary> The column a row is known by, the one its add form fills: a keyword's word, a creative's title, a highlight's logo, else its name. </summary>
        protected static string MainColumn => new[] { "Word", "Title", "LogoImg", "Name" }.FirstOrDefault(c => Props(typeof(TModel)).ContainsKey(c));

        /// <summary> Repeat holds what makes two rows under one parent the same: the row's main text. </summary>
        public static void UpdateRepeat(TModel aModel)
        {
            if (MainColumn != null) Set(aModel, "Repeat", Get(aModel, MainColumn));
        }

        /// <summary> Each backed-up field's Bak twin takes the field's value. </summary>
        public static void UpdateBak(TModel aModel)
        {
            foreach (var p in Props(typeof(TModel)).Values.ToList())
                if (Props(typeof(TModel)).ContainsKey(p.Name + "Bak")) Set(aModel, p.Name + "Bak", p.GetValue(aModel));
        }

        /// <summary>
        /// The rules aModel breaks, but those named in aExclude: "RealTy{Kind}:IsEmpty" (no main
        /// text) and "RealTy{Kind}:IsExist" (a row of the same text under the same parent).
        /// </summary>
        public static List<ValidResult> ToValid(DBKey aKey, TModel aModel, List<string> aExclude, bool aIsEdit)
        {
            List<ValidResult> tErrors = new List<ValidResult>();
            string tRule = "RealTy" + typeof(TKind).Name.Substring(1) + ":";
            string tText = MainColumn == null ? null : Convert.ToString(Get(aModel, MainColumn));
            bool Check(string aRule) => aExclude == null || !aExclude.Contains(tRule + aRule);
            if (Check("IsEmpty") && MainColumn != null && string.IsNullOrWhiteSpace(tText))
                tErrors.Add(new ValidResult { IsError = true, Message = "名称不能为空" });
            else if (Check("IsExist") && MainColumn != null && Exists(aKey, aModel, tText))
                tErrors.Add(new ValidResult { IsError = true, Message = "名称“" + tText + "”已存在" });
            return tErrors;
        }

        /// <summary> Whether another live row under the same parent has this text; kinds whose access has no repeat check have none. </summary>
        private static bool Exists(DBKey aKey, TModel aModel, string aText)
        {
            bool tByParent = K.Dal.GetType().GetMethod("GetRepeatValidCommand", new[] { typeof(DbConnection), typeof(long) }) != null;
            if (!tByParent && K.Dal.GetType().GetMethod("GetRepeatValidCommand", new[] { typeof(DbConnection) }) == null) return false;
            long tParent = Convert.ToInt64(Get(aModel, K.Level == 1 ? "PlanUUID" : "GroupUUID") ?? 0L);
            long tUuid = Convert.ToInt64(Get(aModel, "UUID") ?? 0L);
            return Read(aKey, c =>
            {
                using (DbCommand tComm = tByParent ? D.GetRepeatValidCommand(c, tParent) : D.GetRepeatValidCommand(c))
                {
                    if (string.IsNullOrEmpty(tComm?.CommandText)) return false;
                    D.SetParameter(tComm, "Name", aText);
                    D.SetParameter(tComm, "UUID", tUuid);
                    // The group's given command also selects the row itself: only another row counts.
                    using (DbDataReader r = tComm.ExecuteReader())
                        while (r.Read()) if (!tUuid.Equals(r["UUID"])) return true;
                    return false;
                }
            });
        }

        /// <summary> The first rule the row breaks, or a result without error. </summary>
        internal static ValidResult Validate(DBKey aKey, TModel aModel)
        {
            return ToValid(aKey, aModel, null, false).FirstOrDefault() ?? new ValidResult();
        }
    }
}
