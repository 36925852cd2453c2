using System.Reflection;

namespace Editor.Domain.EditorDB
{
    /// <summary> Row copies for the grids: a row takes the values of another of its kind. </summary>
    public static class ModelCopyExtension
    {
        /// <summary> Takes every column value of aSource into aTarget; the grid check stays. </summary>
        public static void Copy<T>(this T aTarget, T aSource) where T : class
        {
            if (aTarget == null || aSource == null)
                return;
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                if (p.CanRead && p.CanWrite && p.Name != "ProSelected")
                    p.SetValue(aTarget, p.GetValue(aSource));
            }
        }
    }
}
