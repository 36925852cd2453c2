namespace Pro.Common
{
    public static class ObjectExtensions
    {
        /// <summary> The value as a long, as MyConvert.ToLong reads it. </summary>
        public static long ToLong(this object aValue)
        {
            return MyConvert.ToLong(aValue);
        }

        /// <summary> The value as a double, as MyConvert.ToDouble reads it. </summary>
        public static double ToDouble(this object aValue)
        {
            return MyConvert.ToDouble(aValue);
        }
    }
}
