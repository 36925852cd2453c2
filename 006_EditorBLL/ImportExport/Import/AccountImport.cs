/*
 * Gives CsvImport rows from another account's database in place of a CSV file. ReadRows gathers
 * each chosen plan's rows, with children and without ids, and renames them. CsvImport.Import then
 * adds them as it would file rows. The platform subclasses add nothing.
 */
using System.Collections.Generic;
using Editor.Domain.Common;
using Editor.Domain.Common.Import;

namespace Editor.BLL.ImportExport.Import
{
    /// <summary>
    /// Brings the chosen plans of another account, with their groups and items, into this one,
    /// each plan under the name chosen for it.
    /// </summary>
    public class AccountImport : CsvImport
    {
        public AccountImport(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { }

        protected override List<Dictionary<string, string>> ReadRows()
        {
            ImportPlanSelectModel tSelect = mInfo.PlanSelect;
            List<Dictionary<string, string>> tRows = new List<Dictionary<string, string>>();
            foreach (var p in tSelect.DicSelectPlans)
                foreach (Dictionary<string, string> r in CsvRows.PlanRows(tSelect.Key, new List<long> { p.Key }, true, false))
                {
                    // Every row of the plan, including its groups and items, gets the chosen name.
                    // CsvImport then finds or creates the plan under that name and files the
                    // groups beneath it.
                    r[CsvRows.PlanName] = p.Value;
                    tRows.Add(r);
                }
            return tRows;
        }
    }

    public class AccountImportBaidu : AccountImport { public AccountImportBaidu(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }

    public class AccountImportShenma : AccountImport { public AccountImportShenma(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }

    public class AccountImportSogou : AccountImport { public AccountImportSogou(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }

    public class AccountImportQH360 : AccountImport { public AccountImportQH360(TaskCommand aTask, ImportSelectResult aInfo) : base(aTask, aInfo) { } }
}
