/*
 * Photo sizes: Small 0, Big 1.
 */
namespace LoveDance.Client.Common
{
   public enum PhotoType
    {
         Small,
         Big
    }
}
