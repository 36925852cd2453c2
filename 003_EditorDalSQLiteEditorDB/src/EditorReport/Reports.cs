using System;
using System.Collections.Generic;
using System.Data.Common;
using Editor.DalInterface.EditorReport;
using Editor.DalSQLite.Basic;
using Editor.Domain.EditorReport;
using Editor.Domain.SQL.Model;

namespace Editor.DalSQLite.EditorReport
{
    public partial class DAccountDailyRpt : DTable<JW_AccountDailyRpt>, IAccountDailyRpt
    {
    }

    public partial class DDBInfo : DTable<JW_DBInfo>, IDBInfo
    {
    }

    public partial class DKeywordRpt : DTable<JW_KeywordRpt>, IKeywordRpt
    {
    }

    public partial class DLogRpt : DTable<JW_LogRpt>, ILogRpt
    {
    }

    public partial class DQuerywordRpt : DTable<JW_QuerywordRpt>, IQuerywordRpt
    {
    }

    public partial class DRegionRpt : DTable<JW_RegionRpt>, IRegionRpt
    {
    }
}
