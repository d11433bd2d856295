/*
 * Two named modes, with AskPeriod as zero and ShowMessage as one.
 */
namespace GARVANEX.Common.Hosting
{
    public enum ExtendedMessageBoxModes
    {
        AskPeriod = 0,
        ShowMessage = 1,
    };
}
