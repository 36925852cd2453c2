using System;

namespace Pro.Common
{
    public static class EnumShowExtensions
    {
        /// <summary> The text a member shows: its AttachBinderData (else its name). </summary>
        public static string GetAttachShowData(this Enum aValue)
        {
            return aValue.GetAttachBinderData();
        }
    }
}
