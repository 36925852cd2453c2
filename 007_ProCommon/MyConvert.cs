namespace Pro.Common
{
    public static class MyConvert
    {
        /// <summary> The value as a double; null, DBNull or text that is no number give 0. </summary>
        public static double ToDouble(object aValue)
        {
            double tResult;
            return aValue != null && double.TryParse(aValue.ToString(), out tResult) ? tResult : 0;
        }

        /// <summary> The value as a long; null, DBNull or text that is no whole number give 0. </summary>
        public static long ToLong(object aValue)
        {
            long tResult;
            return aValue != null && long.TryParse(aValue.ToString(), out tResult) ? tResult : 0;
        }

        /// <summary> The value as an int; null, DBNull or text that is no whole number give 0. </summary>
        public static int ToInt(object aValue)
        {
            int tResult;
            return aValue != null && int.TryParse(aValue.ToString(), out tResult) ? tResult : 0;
        }

        /// <summary> The value as a decimal; null, DBNull or text that is no number give 0. </summary>
        public static decimal ToDecimal(object aValue)
        {
            decimal tResult;
            return aValue != null && decimal.TryParse(aValue.ToString(), out tResult) ? tResult : 0;
        }
    }
}
