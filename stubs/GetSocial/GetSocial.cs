// Stands in for the GetSocial SDK's static GetSocial class (social / sign-in service): keeps the language the
// game sets. Its views are in GetSocialUi.
namespace GetSocialSdk.Core
{
    public static class GetSocial
    {
        static string language = "en";

        public static bool SetLanguage(string languageCode)
        {
            language = languageCode;
            return true;
        }

        public static string GetLanguage()
        {
            return language;
        }
    }
}
