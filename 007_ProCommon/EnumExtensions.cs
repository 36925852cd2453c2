using System;
using System.Reflection;

namespace Pro.Common
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the member's AttachBinderDataAttribute; a member without one (or a value that
        /// names no member) gives its plain ToString().
        /// </summary>
        public static string GetAttachBinderData(this Enum aValue)
        {
            FieldInfo tField = aValue.GetType().GetField(aValue.ToString());
            AttachBinderDataAttribute tAttribute = tField?.GetCustomAttribute<AttachBinderDataAttribute>();
            return tAttribute != null ? tAttribute.Data : aValue.ToString();
        }
    }
}
