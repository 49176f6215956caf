/*
 * Exposes a next UIFlag plus an untyped extra data object.
 */
namespace LoveDance.Client.Common
{
    public interface ISecondFlagToWorld
    {
        UIFlag NextUIFlag { get; }
        object ExData { get; }
    }
}
