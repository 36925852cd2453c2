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
    }
}
