// Stand-in for the SyleVia licence service (the WCF service the program's client in
// src/WcfServiceSyleVia/Reference.cs calls). The real service can't be had, so this small
// program serves the same contract on this machine, at the address src/App.config names
// (basicHttpBinding, http://127.0.0.1:8733/WcfServiceSyleVia/ServiceSyleVia/), and always
// refuses: it answers Ping, but no licence is valid, none activates, renews or is issued for a
// machine, and no version or download is offered.
// Start: `dotnet build` in this folder, then `mono bin/Debug/net48/LicenceService.exe [address]`
// (on Windows run the .exe itself); it serves until Enter is pressed or it is stopped.
using System;
using System.ServiceModel;
using System.Threading;

namespace LicenceService
{
    [ServiceContract(Name = "IServiceSyleVia", Namespace = "http://tempuri.org/")]
    public interface IServiceSyleVia
    {
        [OperationContract] string Ping();
        [OperationContract] string GetMachineLicense(string license, string muid);
        [OperationContract] string GetCurrentVersion(string license);
        [OperationContract] string GetDownloadUrl(string license);
        [OperationContract] string GetMyHashCode(string license);
        [OperationContract] string RenewLicense(string license);
        [OperationContract] bool CancelLicense(string license);
        [OperationContract] bool IsLicenseValid(string license);
        [OperationContract] bool ActivateLicense(string license);
        [OperationContract] void DeactivateLicense(string license);
        [OperationContract] bool IsDownloadedLicenseValid(string license);
    }

    public class RefusingService : IServiceSyleVia
    {
        public string Ping() { return "ok"; }
        public string GetMachineLicense(string license, string muid) { return null; }
        public string GetCurrentVersion(string license) { return null; }
        public string GetDownloadUrl(string license) { return null; }
        public string GetMyHashCode(string license) { return null; }
        public string RenewLicense(string license) { return null; }
        public bool CancelLicense(string license) { return false; }
        public bool IsLicenseValid(string license) { return false; }
        public bool ActivateLicense(string license) { return false; }
        public void DeactivateLicense(string license) { }
        public bool IsDownloadedLicenseValid(string license) { return false; }
    }

    public static class Program
    {
        public const string DefaultAddress = "http://127.0.0.1:8733/WcfServiceSyleVia/ServiceSyleVia/";

        public static void Main(string[] args)
        {
            string address = args.Length > 0 ? args[0] : DefaultAddress;
            using (ServiceHost host = new ServiceHost(typeof(RefusingService), new Uri(address)))
            {
                host.AddServiceEndpoint(typeof(IServiceSyleVia), new BasicHttpBinding(), "");
                host.Open();
                Console.WriteLine("Licence service stand-in (refuses every licence) at " + address);
                if (Console.IsInputRedirected)
                {
                    Thread.Sleep(Timeout.Infinite);
                }
                Console.ReadLine();
                host.Close();
            }
        }
    }
}
