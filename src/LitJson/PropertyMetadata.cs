#region Header
/**
 * PropertyMetadata.cs
 *   Stores information about a property or field of a class.
 **/
#endregion


using System;
using System.Reflection;


namespace LitJson {
    /// <summary>
    /// Info is read as a field when IsField, otherwise as a property.
    /// </summary>
    internal struct PropertyMetadata {
        public MemberInfo Info;
        public bool       IsField;
        public Type       Type;
    }
}
