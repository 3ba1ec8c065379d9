/*
 * Declares five named conditions, from InArray to Value, for LitJson code.
 */
namespace LitJson {
    internal enum Condition {
        InArray,
        InObject,
        NotAProperty,
        Property,
        Value
    }
}
