/*
 * Error codes for magic array replies, stored as one byte. Only the value 0, meaning no error, is
 * defined.
 */
namespace LoveDance.Client.Logic.MagicArray
{
    public enum MagicArrayErrorType : byte
    {
        EnErrType_None = 0,
    }
}
