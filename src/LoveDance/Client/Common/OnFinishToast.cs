/*
 * Parameterless void callback raised when a toast finishes.
 */
namespace LoveDance.Client.Common
{
    public delegate void OnFinishToast();
}
