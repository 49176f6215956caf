/*
 * Lantern stage target kinds, numbered from 1 to 5.
 */
namespace LoveDance.Client.Common
{
    public enum ELanternTargetFlag
    {
        /// <summary>
        /// Starting at 1 leaves 0 without a name.
        /// </summary>
        ETF_TOTALMARK = 1,
        ETF_COMBOCOUNT,
        ETF_GRADE,
        ETF_FRIEND,
        ETF_LOVER,
    }
}
