/*
 * Defines the callback that carries a filter's column, sign, values, value type and header name.
 */
using System.Collections.Generic;

namespace Pro.ExControls.UserControls.Filter
{
    public delegate void FilterDelegate(string column ,FilterSign sign ,List<FilterItem> values ,FilterEnum valueType ,string HeaderName);
}
