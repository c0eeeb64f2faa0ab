/*
 * Lists the reasons that can be given when reporting content.
 */
namespace GetSocialSdk.Core
{
    public enum ReportingReason
    {
        Spam,
        InappropriateContent
    }
}
