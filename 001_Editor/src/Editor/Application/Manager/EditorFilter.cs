using System.Collections.Concurrent;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;

namespace Editor.Application.Manager
{
    /// <summary>
    /// The filters in force per data type: template search, text search and the header
    /// filters (per column flag).
    /// </summary>
    public class EditorFilter
    {
        public ConcurrentDictionary<EDataType, MTemplateSearch> TemplateSearch = new ConcurrentDictionary<EDataType, MTemplateSearch>();

        public ConcurrentDictionary<EDataType, MTextSearch> TextSearch = new ConcurrentDictionary<EDataType, MTextSearch>();

        public ConcurrentDictionary<EDataType, ConcurrentDictionary<string, MHeaderSearch>> HeaderSearch = new ConcurrentDictionary<EDataType, ConcurrentDictionary<string, MHeaderSearch>>();
    }
}
