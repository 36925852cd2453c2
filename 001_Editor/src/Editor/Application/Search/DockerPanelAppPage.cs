using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Editor.Domain.CommEnum;
using Editor.Domain.Common.Filter;

namespace Editor.Application.Search
{
    /// <summary> The advanced search window's pages. </summary>
    public static class DockerPanelAppPage
    {
        /// <summary>
        /// The template page: the search template control filled with the stored templates of
        /// one data type, and what the window reads and saves from it.
        /// </summary>
        public class TabHeaderCtrl
        {
            public MySearchTemplate SearchTemplate { get; private set; }

            public TabHeaderCtrl(MySearchTemplate aSearchTemplate, EDataType aDataType)
            {
                SearchTemplate = aSearchTemplate;
                SearchTemplate.SetData(aDataType);
            }

            /// <summary> The templates stored for the data type (to tell later whether they changed). </summary>
            public ObservableCollection<MAdSearch> GetSearchTemplateData(EDataType aDataType)
            {
                return SearchTemplate.GetMAdSearch(aDataType);
            }

            /// <summary> The templates as the page holds them now. </summary>
            public ObservableCollection<MAdSearch> GetTemplates()
            {
                return SearchTemplate.MAdSearchs;
            }

            /// <summary> The conditions of the page's rows. </summary>
            public List<MSearchItem> GetUserSetItems()
            {
                return SearchTemplate.StraetItems();
            }

            /// <summary> The selected template takes the page's rows and the typed name. </summary>
            public void ConvertToUserTemplateSearch()
            {
                SearchTemplate.SaveSearch();
                MAdSearch tSelected = SearchTemplate.GetSelectMAdSearch();
                if (tSelected != null)
                {
                    tSelected.Name = SearchTemplate.TextBox_TemplateName.Text;
                }
            }

            public MAdSearch GetCurrentTemplate()
            {
                return SearchTemplate.GetMSearchTemplate();
            }

            public MAdSearch GetSelectMAdSearch()
            {
                return SearchTemplate.GetSelectMAdSearch();
            }

            public ItemCollection GetAllTemplates()
            {
                return SearchTemplate.GetMAdSearchTemplate();
            }
        }
    }
}
