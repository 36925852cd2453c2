namespace Editor.Domain.Common
{
    /// <summary>
    /// Texts of the excluded-IP editor: what each line is cleaned of, the line separator, the
    /// pattern a valid IPv4 address matches, the row prefix of an error and a log message.
    /// </summary>
    public static class UserPublicShieldingKeyword
    {
        public static string ReadPatternIp()
        {
            return @"\s";
        }

        public static string ReadN()
        {
            return "\r\n";
        }

        public static string ReadMatchIP()
        {
            // An octet may be "*" and a mask may follow; the editor itself refuses a mask
            // without a wildcard.
            return @"^((25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d|\*)\.){3}(25[0-5]|2[0-4]\d|1\d\d|[1-9]?\d|\*)(/(3[0-2]|[12]?\d))?$";
        }

        public static string ReadTemple()
        {
            return "第{0}行：";
        }

        public static string ReadShowBusy()
        {
            return "ShowBusy";
        }
    }
}
