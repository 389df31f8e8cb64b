// Example host of 006 Garlavik.DocumentExtractService, which has no host of its own: it opens a ServiceHost
// for ExtractService (SOAP) and for DocumentExtractService (JSON POST ExtractDocument) as App.config sets
// them up, and keeps them open until "exit" or the end of standard input.
using System;
using System.Configuration;
using System.IO;
using System.ServiceModel;
using Garlavik.Common.Utilities;

namespace Garlavik.DocumentExtractService.Host
{
    static class Program
    {
        static void Main()
        {
            // Files that fail to extract are kept in TempFileDir.
            Directory.CreateDirectory(PathHelper.GetRootedPath(ConfigurationManager.AppSettings["TempFileDir"]));
            var hosts = new[] { new ServiceHost(typeof(ExtractService)), new ServiceHost(typeof(DocumentExtractService)) };
            foreach (var host in hosts)
            {
                host.Open();
                foreach (var endpoint in host.Description.Endpoints)
                    Console.WriteLine("{0} listens on {1}", endpoint.Contract.Name, endpoint.Address);
            }
            Console.WriteLine("Type exit to stop.");
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "exit")
            {
            }
            foreach (var host in hosts)
                host.Close();
        }
    }
}
