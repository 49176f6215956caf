/*
 * Sex values: None 0, Male 1, Female 2.
 */
namespace LoveDance.Client.Common
{
    public enum Sex_Type
    {
        None = 0,
        Male = 1,
        Female = 2,
    }
}
