// Stand-in for the obfuscator's runtime string table: it decodes nothing.
// A lookup answers an empty string, so the code that calls it runs as written.
namespace StringTable
{
    public static class Hidden
    {
        public static string Text(int aIndex)
        {
            return string.Empty;
        }
    }
}
