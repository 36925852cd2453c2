// Stand-in for the obfuscator's runtime lookups: it decodes nothing. A string lookup answers an
// empty string. The editor's bool check (Hidden.Check) hides no string and no data, it only gates
// code: it answers true, the value under which the given work runs in most of its sites (the work
// sits inside `if (check)`); the data access's bool check answers false (its one caller is out of
// the build).

namespace Obfuscator
{
    /// <summary> String and bool lookups of the editor module. </summary>
    public static class Hidden
    {
        public static string Text(int aIndex)
        {
            return string.Empty;
        }

        public static bool Check(int aIndex)
        {
            return true;
        }
    }

    /// <summary> String and bool lookups of the data access. </summary>
    public static class HiddenDal
    {
        public static string Text(int aIndex)
        {
            return string.Empty;
        }

        public static bool Check(int aIndex)
        {
            return false;
        }
    }
}
