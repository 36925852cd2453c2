using Editor.Domain.CommEnum;

namespace Editor.Domain.Common
{
    /// <summary>
    /// Names one local database: its kind and the key (an account id, a window id…) within that kind.
    /// </summary>
    public class DBKey
    {
        public string Key { get; set; }

        public EDBType DBType { get; set; }

        /// <summary> The kind of database the key names. </summary>
        public EDBType GetDBType()
        {
            return DBType;
        }

        public override bool Equals(object obj)
        {
            return obj is DBKey other && other.Key == Key && other.DBType == DBType;
        }

        public override int GetHashCode()
        {
            return ((Key ?? "").GetHashCode() * 397) ^ (int)DBType;
        }

        public override string ToString()
        {
            return DBType + "_" + Key;
        }
    }
}
