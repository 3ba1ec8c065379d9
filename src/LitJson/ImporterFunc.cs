#region Header
/**
 * ImporterFunc.cs
 *   Delegate for functions that create new values out of other types. It is
 *   used for populating the JsonMapper tables.
 **/
#endregion


using System;


namespace LitJson {
    internal delegate object ImporterFunc (object input);
    /// <summary>
    /// Converts a value read as TJson into TValue when mapping JSON.
    /// </summary>
    public delegate TValue ImporterFunc<TJson,TValue> (TJson input);
}
