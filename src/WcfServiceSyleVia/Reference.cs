#pragma warning disable 1591

namespace SyleVia.WcfServiceSyleVia {
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="WcfServiceSyleVia.IServiceSyleVia")]
    public interface IServiceSyleVia {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/Ping", ReplyAction="http://tempuri.org/IServiceSyleVia/PingResponse")]
        string Ping();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/Ping", ReplyAction="http://tempuri.org/IServiceSyleVia/PingResponse")]
        System.Threading.Tasks.Task<string> PingAsync();
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetMachineLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/GetMachineLicenseResponse")]
        string GetMachineLicense(string license, string muid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetMachineLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/GetMachineLicenseResponse")]
        System.Threading.Tasks.Task<string> GetMachineLicenseAsync(string license, string muid);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetCurrentVersion", ReplyAction="http://tempuri.org/IServiceSyleVia/GetCurrentVersionResponse")]
        string GetCurrentVersion(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetCurrentVersion", ReplyAction="http://tempuri.org/IServiceSyleVia/GetCurrentVersionResponse")]
        System.Threading.Tasks.Task<string> GetCurrentVersionAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetDownloadUrl", ReplyAction="http://tempuri.org/IServiceSyleVia/GetDownloadUrlResponse")]
        string GetDownloadUrl(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetDownloadUrl", ReplyAction="http://tempuri.org/IServiceSyleVia/GetDownloadUrlResponse")]
        System.Threading.Tasks.Task<string> GetDownloadUrlAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetMyHashCode", ReplyAction="http://tempuri.org/IServiceSyleVia/GetMyHashCodeResponse")]
        string GetMyHashCode(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/GetMyHashCode", ReplyAction="http://tempuri.org/IServiceSyleVia/GetMyHashCodeResponse")]
        System.Threading.Tasks.Task<string> GetMyHashCodeAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/RenewLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/RenewLicenseResponse")]
        string RenewLicense(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/RenewLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/RenewLicenseResponse")]
        System.Threading.Tasks.Task<string> RenewLicenseAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/CancelLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/CancelLicenseResponse")]
        bool CancelLicense(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/CancelLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/CancelLicenseResponse")]
        System.Threading.Tasks.Task<bool> CancelLicenseAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/IsLicenseValid", ReplyAction="http://tempuri.org/IServiceSyleVia/IsLicenseValidResponse")]
        bool IsLicenseValid(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/IsLicenseValid", ReplyAction="http://tempuri.org/IServiceSyleVia/IsLicenseValidResponse")]
        System.Threading.Tasks.Task<bool> IsLicenseValidAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/ActivateLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/ActivateLicenseResponse")]
        bool ActivateLicense(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/ActivateLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/ActivateLicenseResponse")]
        System.Threading.Tasks.Task<bool> ActivateLicenseAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/DeactivateLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/DeactivateLicenseResponse")]
        void DeactivateLicense(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/DeactivateLicense", ReplyAction="http://tempuri.org/IServiceSyleVia/DeactivateLicenseResponse")]
        System.Threading.Tasks.Task DeactivateLicenseAsync(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/IsDownloadedLicenseValid", ReplyAction="http://tempuri.org/IServiceSyleVia/IsDownloadedLicenseValidResponse")]
        bool IsDownloadedLicenseValid(string license);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IServiceSyleVia/IsDownloadedLicenseValid", ReplyAction="http://tempuri.org/IServiceSyleVia/IsDownloadedLicenseValidResponse")]
        System.Threading.Tasks.Task<bool> IsDownloadedLicenseValidAsync(string license);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ServiceSyleViaClient : System.ServiceModel.ClientBase<SyleVia.WcfServiceSyleVia.IServiceSyleVia>, SyleVia.WcfServiceSyleVia.IServiceSyleVia {
        
        public ServiceSyleViaClient() {
        }
        
        public ServiceSyleViaClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ServiceSyleViaClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceSyleViaClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ServiceSyleViaClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public string Ping() {
            return base.Channel.Ping();
        }
        
        public System.Threading.Tasks.Task<string> PingAsync() {
            return base.Channel.PingAsync();
        }
        
        public string GetMachineLicense(string license, string muid) {
            return base.Channel.GetMachineLicense(license, muid);
        }
        
        public System.Threading.Tasks.Task<string> GetMachineLicenseAsync(string license, string muid) {
            return base.Channel.GetMachineLicenseAsync(license, muid);
        }
        
        public string GetCurrentVersion(string license) {
            return base.Channel.GetCurrentVersion(license);
        }
        
        public System.Threading.Tasks.Task<string> GetCurrentVersionAsync(string license) {
            return base.Channel.GetCurrentVersionAsync(license);
        }
        
        public string GetDownloadUrl(string license) {
            return base.Channel.GetDownloadUrl(license);
        }
        
        public System.Threading.Tasks.Task<string> GetDownloadUrlAsync(string license) {
            return base.Channel.GetDownloadUrlAsync(license);
        }
        
        public string GetMyHashCode(string license) {
            return base.Channel.GetMyHashCode(license);
        }
        
        public System.Threading.Tasks.Task<string> GetMyHashCodeAsync(string license) {
            return base.Channel.GetMyHashCodeAsync(license);
        }
        
        public string RenewLicense(string license) {
            return base.Channel.RenewLicense(license);
        }
        
        public System.Threading.Tasks.Task<string> RenewLicenseAsync(string license) {
            return base.Channel.RenewLicenseAsync(license);
        }
        
        public bool CancelLicense(string license) {
            return base.Channel.CancelLicense(license);
        }
        
        public System.Threading.Tasks.Task<bool> CancelLicenseAsync(string license) {
            return base.Channel.CancelLicenseAsync(license);
        }
        
        public bool IsLicenseValid(string license) {
            return base.Channel.IsLicenseValid(license);
        }
        
        public System.Threading.Tasks.Task<bool> IsLicenseValidAsync(string license) {
            return base.Channel.IsLicenseValidAsync(license);
        }
        
        public bool ActivateLicense(string license) {
            return base.Channel.ActivateLicense(license);
        }
        
        public System.Threading.Tasks.Task<bool> ActivateLicenseAsync(string license) {
            return base.Channel.ActivateLicenseAsync(license);
        }
        
        public void DeactivateLicense(string license) {
            base.Channel.DeactivateLicense(license);
        }
        
        public System.Threading.Tasks.Task DeactivateLicenseAsync(string license) {
            return base.Channel.DeactivateLicenseAsync(license);
        }
        
        public bool IsDownloadedLicenseValid(string license) {
            return base.Channel.IsDownloadedLicenseValid(license);
        }
        
        public System.Threading.Tasks.Task<bool> IsDownloadedLicenseValidAsync(string license) {
            return base.Channel.IsDownloadedLicenseValidAsync(license);
        }
    }
}
#pragma warning restore 1591
