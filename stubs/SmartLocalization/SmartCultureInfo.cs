// Stands in for the SmartLocalization plug-in's SmartCultureInfo: names one language by its code.
namespace SmartLocalization
{
    [System.Serializable]
    public class SmartCultureInfo
    {
        public string languageCode;

        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }
    }
}
