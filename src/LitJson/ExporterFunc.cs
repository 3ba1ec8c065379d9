#region Header
/**
 * ExporterFunc.cs
 *   Delegate for functions that generate custom JSON data from existing types.
 **/
#endregion


using System;


namespace LitJson {
    /// <summary>
    /// Untyped form, so exporters for any type share one table.
    /// </summary>
    internal delegate void ExporterFunc (object obj, JsonWriter writer);
    public delegate void ExporterFunc<T> (T obj, JsonWriter writer);
}
