namespace MailClient.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed class Settings {
        
        private static Settings defaultInstance = new Settings();
        
        public Settings() {
        }
        
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        public string zaltaVik_ZaltaVikLicensing_Service {
            get {
                return "https://licensing.vendor.example/service.asmx";
            }
        }
        
        public string MailClient_com_microsofttranslator_api_SoapService {
            get {
                return "https://api.microsofttranslator.com/V2/soap.svc";
            }
        }
        
        public string MailClient_UsageAnalyticsService_UsageAnalytics {
            get {
                return "https://www.vendor.example/usageanalytics.asmx";
            }
        }
    }
}
