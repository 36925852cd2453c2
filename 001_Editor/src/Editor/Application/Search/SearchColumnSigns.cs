/*
 * Decides which comparison signs each advanced-search column offers and turns check-box tags into
 * search values. The sign table is built once, lazily, and shared by both search item classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Editor.Domain.CommEnum;
using Editor.Domain.SQL.Enum;

namespace Editor.Application.Search
{
    /// <summary> The comparisons each search column offers, by the kind of its value. </summary>
    internal static class SearchColumnSigns
    {
        /// <summary> A check box's value as the search sends it: a choice's number (the tables keep the number). </summary>
        public static string Value(object aTag)
        {
            // An enum tag becomes its underlying number, e.g. a member whose value is 3 gives "3";
            // any other tag gives its own ToString.
            return aTag is Enum ? Convert.ToInt64(aTag).ToString() : aTag.ToString();
        }

        /// <summary>
        /// This one array is returned for every column that is neither check box nor text box, so
        /// editing its elements would change the signs of all those columns.
        /// </summary>
        private static readonly ESqlSearchSign[] Compare = { ESqlSearchSign.Equal, ESqlSearchSign.NotEqual, ESqlSearchSign.Greater, ESqlSearchSign.GreaterContains, ESqlSearchSign.Less, ESqlSearchSign.LessContains };

        /// <summary>
        /// Built on first Value access, with one entry per member of the enumeration. Check boxes
        /// get set membership, text boxes pattern and equality signs.
        /// </summary>
        public static readonly Lazy<Dictionary<EAdSearchAll, ESqlSearchSign[]>> DicAdWheres = new Lazy<Dictionary<EAdSearchAll, ESqlSearchSign[]>>(() =>
            Enum.GetValues(typeof(EAdSearchAll)).Cast<EAdSearchAll>().ToDictionary(c => c, c =>
            {
                switch (c.AttachSearchColumnData().ValueType)
                {
                    case SearchColumnValueType.CheckBox: return new[] { ESqlSearchSign.In, ESqlSearchSign.NotIn };
                    case SearchColumnValueType.TextBox: return new[] { ESqlSearchSign.Like, ESqlSearchSign.NotLike, ESqlSearchSign.Equal, ESqlSearchSign.NotEqual };
                    default: return Compare;
                }
            }));
    }

    public partial class MySearchContorlItem
    {
        private static readonly Lazy<Dictionary<EAdSearchAll, ESqlSearchSign[]>> DicAdWheres = SearchColumnSigns.DicAdWheres;
    }

    public partial class MySearchTemporarylItem
    {
        private static readonly Lazy<Dictionary<EAdSearchAll, ESqlSearchSign[]>> DicAdWheres = SearchColumnSigns.DicAdWheres;
    }
}
