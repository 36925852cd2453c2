// Stand-in for the obfuscator's runtime string table: it decodes nothing.
// A lookup answers an empty string, so the code that calls it runs as written.
namespace StringTable
{
    public static class s37d80ytjVwoFKeThh
    {
        public static string Kvvq49p2b(int aIndex)
        {
            return string.Empty;
        }
    }
}
