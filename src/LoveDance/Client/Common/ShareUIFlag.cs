namespace LoveDance.Client.Common
{
    /// <summary>
    /// Share origins: None 0, Mall 1, Studio 2, Max 3.
    /// </summary>
    public enum ShareUIFlag
    {
        None,
        Mall,
        Studio,
        Max,
    }
}
