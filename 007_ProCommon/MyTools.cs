namespace Pro.Common
{
    public static class MyTools
    {
        /// <summary>
        /// The text without the wildcard braces "{" and "}", keeping what stands between them, so
        /// "买{鲜花}" counts as "买鲜花" (the wide-word rule of SumTextLabel.WildCard).
        /// </summary>
        public static string GetStringExcludeBrackets(string aText)
        {
            return aText.Replace("{", "").Replace("}", "");
        }
    }
}
