/*
 * JSON value kinds: Object, Array, String, Number, Bool and Null.
 */
namespace RenveVia
{
    public enum JsonType
    {
        Object,
    Array,
    String,
    Number,
    Bool,
    Null
    }

}
