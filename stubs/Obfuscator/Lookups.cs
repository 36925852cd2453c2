// Stand-in for the obfuscator's runtime lookups: it decodes nothing. A string lookup answers an
// empty string. The editor's bool check (Qhe4OfkU9eH) hides no string and no data, it only gates
// code: it answers true, the value under which the given work runs in most of its sites (the work
// sits inside `if (check)`); the data access's bool check answers false (its one caller is out of
// the build).

namespace qUirGUKFYBLL0lwdRZ
{
    /// <summary> String and bool lookups of the editor module. </summary>
    public static class aib9kWEU9k7TIgyaqy
    {
        public static string jsp4OmhFN81(int aIndex)
        {
            return string.Empty;
        }

        public static bool Qhe4OfkU9eH(int aIndex)
        {
            return true;
        }
    }
}

namespace XwGqFOVL9xU3m9rhZg
{
    /// <summary> String and bool lookups of the data access. </summary>
    public static class aiTfsCelQ8f9M6A2xy
    {
        public static string q2cB9EyZC6(int aIndex)
        {
            return string.Empty;
        }

        public static bool RypBSrl6gN(int aIndex)
        {
            return false;
        }
    }
}
