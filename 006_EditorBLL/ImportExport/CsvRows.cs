using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CsvHelper;
using Editor.BLL.EditorDB;
using Editor.Domain.CommEnum;
using Editor.Domain.Common;

namespace Editor.BLL.ImportExport
{
    /// <summary>
    /// The editor's CSV: one row a plan, group or item; DataType names the kind, PlanName and
    /// GroupName place it, the other columns are the model's plain properties by name.
    /// </summary>
    internal static class CsvRows
    {
        internal const string DataType = "DataType", PlanName = "PlanName", GroupName = "GroupName", UUID = "UUID";
        private static readonly string[] sKeys = { "UUID", "SUUID", "PlanUUID", "GroupUUID" };
        private static readonly string[] sIds = { "ID", "PlanID", "GroupID" };

        private static IEnumerable<PropertyInfo> Plain(Type aType)
        {
            return aType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0
                && (p.PropertyType.IsPrimitive || p.PropertyType.IsEnum || p.PropertyType == typeof(string) || p.PropertyType == typeof(DateTime) || p.PropertyType == typeof(decimal)));
        }

        /// <summary> The columns the rows of a kind take (with its uuid when aKeepUuid). </summary>
        internal static List<string> Columns(EDataType aType, bool aKeepUuid)
        {
            return Row(aType, null, null, Activator.CreateInstance(Kinds.Of(aType).EntityType), false, aKeepUuid).Keys.ToList();
        }

        /// <summary> A row of aModel; with aNeedID the platform ids go along, with aKeepUuid its uuid. </summary>
        internal static Dictionary<string, string> Row(EDataType aType, string aPlan, string aGroup, object aModel, bool aNeedID, bool aKeepUuid = false)
        {
            Dictionary<string, string> r = new Dictionary<string, string> { [DataType] = aType.ToString(), [PlanName] = aPlan ?? "", [GroupName] = aGroup ?? "" };
            foreach (PropertyInfo p in Plain(Kinds.Of(aType)?.EntityType ?? aModel.GetType()))
            {
                if (sKeys.Contains(p.Name) && !(aKeepUuid && p.Name == UUID) || sIds.Contains(p.Name) && !aNeedID) continue;
                object v = p.GetValue(aModel);
                r[p.Name] = v is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : v?.ToString() ?? "";
            }
            return r;
        }

        /// <summary> Sets aModel's plain properties from the row's columns that it has. </summary>
        internal static void Fill(object aModel, Dictionary<string, string> aRow)
        {
            foreach (PropertyInfo p in Plain(aModel.GetType()))
            {
                if (!aRow.TryGetValue(p.Name, out string s) || s == null || s.Length == 0 && p.PropertyType != typeof(string)) continue;
                Type t = p.PropertyType;
                p.SetValue(aModel, t == typeof(string) ? s : t.IsEnum ? Enum.Parse(t, s) : Convert.ChangeType(s, t, CultureInfo.InvariantCulture));
            }
        }

        /// <summary> The row's own name: a keyword's word, else its name, else its title. </summary>
        internal static string Name(object aModel)
        {
            object Text(string aColumn) => aModel?.GetType().GetProperty(aColumn)?.GetValue(aModel);
            return (Text("Word") ?? Text("Name") ?? Text("Title")) as string;
        }

        internal static long Uuid(object aModel)
        {
            return Long(aModel, UUID);
        }

        /// <summary> The model's uuid or id column of that name. </summary>
        internal static long Long(object aModel, string aColumn)
        {
            return Convert.ToInt64(aModel.GetType().GetProperty(aColumn).GetValue(aModel));
        }

        /// <summary> Writes the rows, headed by the union of their columns in first-seen order. </summary>
        internal static void Write(TextWriter aWriter, List<Dictionary<string, string>> aRows)
        {
            List<string> tHeader = aRows.SelectMany(r => r.Keys).Distinct().ToList();
            using (CsvWriter tCsv = new CsvWriter(aWriter))
            {
                foreach (string h in tHeader) tCsv.WriteField(h);
                tCsv.NextRecord();
                foreach (Dictionary<string, string> r in aRows)
                {
                    foreach (string h in tHeader) tCsv.WriteField(r.TryGetValue(h, out string v) ? v : "");
                    tCsv.NextRecord();
                }
            }
        }

        internal static void Write(string aPath, List<Dictionary<string, string>> aRows)
        {
            using (StreamWriter tWriter = new StreamWriter(aPath, false, new UTF8Encoding(true)))
            {
                Write(tWriter, aRows);
            }
        }

        /// <summary> The rows of a CSV file, in the columns of aKeep (all when null). </summary>
        internal static List<Dictionary<string, string>> Read(string aPath, ICollection<string> aKeep = null)
        {
            List<Dictionary<string, string>> tRows = new List<Dictionary<string, string>>();
            using (StreamReader tReader = new StreamReader(aPath, Encoding.UTF8, true))
            using (CsvReader tCsv = new CsvReader(tReader))
            {
                if (!tCsv.Read() || !tCsv.ReadHeader()) return tRows;
                string[] tHeader = tCsv.Context.HeaderRecord.Select(h => h.Trim()).ToArray();
                while (tCsv.Read())
                {
                    Dictionary<string, string> r = new Dictionary<string, string>();
                    for (int i = 0; i < tHeader.Length; i++)
                        if (aKeep == null || aKeep.Contains(tHeader[i])) r[tHeader[i]] = tCsv.GetField(i);
                    tRows.Add(r);
                }
            }
            return tRows;
        }

        /// <summary>
        /// The rows of the plans aPlans (all when null), each followed by those of its groups and
        /// theirs when aChildren, limited to the kinds in aTypes when given.
        /// </summary>
        internal static List<Dictionary<string, string>> PlanRows(DBKey aKey, List<long> aPlans, bool aChildren, bool aNeedID, ICollection<EDataType> aTypes = null)
        {
            List<Dictionary<string, string>> tRows = new List<Dictionary<string, string>>();
            foreach (object p in Kinds.Of(EDataType.Plan).Rows(aKey, UUID, aPlans))
            {
                if (aTypes == null || aTypes.Contains(EDataType.Plan)) tRows.Add(Row(EDataType.Plan, Name(p), null, p, aNeedID));
                if (aChildren) tRows.AddRange(GroupRows(aKey, Kinds.Of(EDataType.Group).Rows(aKey, "PlanUUID", new List<long> { Uuid(p) }), Name(p), true, aNeedID, aTypes));
            }
            return tRows;
        }

        /// <summary> The rows of the groups, each followed by those of its items when aChildren. </summary>
        internal static List<Dictionary<string, string>> GroupRows(DBKey aKey, List<object> aGroups, string aPlan, bool aChildren, bool aNeedID, ICollection<EDataType> aTypes = null)
        {
            List<Dictionary<string, string>> tRows = new List<Dictionary<string, string>>();
            foreach (object g in aGroups)
            {
                string tPlan = aPlan ?? PlanOf(aKey, g);
                if (aTypes == null || aTypes.Contains(EDataType.Group)) tRows.Add(Row(EDataType.Group, tPlan, Name(g), g, aNeedID));
                if (!aChildren) continue;
                foreach (IKind k in Kinds.All.Where(k => k.Level == 2 && (aTypes == null || aTypes.Contains(k.DataType))))
                    foreach (object m in k.Rows(aKey, "GroupUUID", new List<long> { Uuid(g) }))
                        tRows.Add(Row(k.DataType, tPlan, Name(g), m, aNeedID));
            }
            return tRows;
        }

        /// <summary> The rows of one kind chosen by uuid: plans and groups without what lies under them, items placed by their plan and group names. </summary>
        internal static List<Dictionary<string, string>> KindRows(DBKey aKey, EDataType aType, List<long> aUuids, bool aNeedID)
        {
            return aType == EDataType.Plan ? PlanRows(aKey, aUuids, false, aNeedID)
                : aType == EDataType.Group ? GroupRows(aKey, Kinds.Of(EDataType.Group).Rows(aKey, UUID, aUuids), null, false, aNeedID)
                : ItemRows(aKey, aType, aUuids, aNeedID);
        }

        /// <summary> The rows of items of one kind, placed by their plan and group names. </summary>
        internal static List<Dictionary<string, string>> ItemRows(DBKey aKey, EDataType aType, List<long> aUuids, bool aNeedID, bool aKeepUuid = false)
        {
            List<Dictionary<string, string>> tRows = new List<Dictionary<string, string>>();
            foreach (object m in Kinds.Of(aType).Rows(aKey, UUID, aUuids))
            {
                object g = Kinds.Of(EDataType.Group).Rows(aKey, UUID, new List<long> { Long(m, "GroupUUID") }).FirstOrDefault();
                tRows.Add(Row(aType, g == null ? null : PlanOf(aKey, g), Name(g), m, aNeedID, aKeepUuid));
            }
            return tRows;
        }

        private static string PlanOf(DBKey aKey, object aGroup)
        {
            return Name(Kinds.Of(EDataType.Plan).Rows(aKey, UUID, new List<long> { Long(aGroup, "PlanUUID") }).FirstOrDefault());
        }
    }
}
