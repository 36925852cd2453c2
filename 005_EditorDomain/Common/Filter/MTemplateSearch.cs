/*
 * Holds a template search: the kind of search and the template name.
 */
using Editor.Domain.CommEnum;

namespace Editor.Domain.Common.Filter
{
    /// <summary> 模板搜索 </summary>
    public class MTemplateSearch
    {
        public ETemplateSearch SearchType { get; set; }

        public string TemplateName { get; set; }
    }
}
