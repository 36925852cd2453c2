using System;

namespace Pro.Common
{
    /// <summary> The text shown for an enum member (e.g. a filter sign's label in the operator list). </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class AttachBinderDataAttribute : Attribute
    {
        public AttachBinderDataAttribute(string aData)
        {
            Data = aData;
        }

        public string Data { get; }
    }
}
