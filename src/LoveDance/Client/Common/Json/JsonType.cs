/*
 * JSON value kinds, Value_Number 0 through Object 3.
 */
namespace LoveDance.Client.Common.Json
{
    public enum JsonType
    {
        Value_Number = 0,

        Value_String,

        Array,

        Object
    }
}
