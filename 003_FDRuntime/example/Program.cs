/*
 * Command-line example that signs an XML file. It loads a PKCS#12 certificate, adds it to the
 * current user's personal store and finds the SignatureManager class by its COM ProgId. It then
 * gets a signer for the chosen method and signs a MappingInstance whose output holds the file. It
 * exits with 2 unless exactly five arguments are given.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using FD.Runtime;

namespace FDRuntime.Example
{
    /// <summary>
    /// Usage: Example METHOD certificate.pfx password input.xml output.xml
    /// Does the host's part: installs the certificate for the user, creates SignatureManager by its ProgId,
    /// signs a mapping's output holding the input file and writes the result.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 5)
            {
                Console.Error.WriteLine("usage: Example FACTURAE|COSTA_RICA_ELECTRONIC_INVOICE certificate.pfx password input.xml output.xml");
                return 2;
            }
            // PersistKeySet keeps the private key after the process ends once the certificate is
            // in the store, and Exportable allows that key to be exported.
            X509Certificate2 certificate = X509CertificateLoader.LoadPkcs12FromFile(args[1], args[2],
                X509KeyStorageFlags.PersistKeySet | X509KeyStorageFlags.Exportable);
            using (var store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadWrite);
                store.Add(certificate);
            }

            Type managerType = typeof(ISignatureManager).Assembly.GetTypes()
                .Single(t => t.GetCustomAttribute<ProgIdAttribute>()?.Value == "FD.Runtime.SignatureManager.1");
            var manager = (ISignatureManager)Activator.CreateInstance(managerType);
            // Enum.Parse matches the method name case-sensitively, so it must be written as in the
            // usage text.
            ISignatureInstance signer = manager.GetInstance(Enum.Parse<SignatureMethod>(args[0]));
            signer.SetSignatureCertificate(certificate.Thumbprint, true);

            var mapping = new MappingInstance();
            using (FileStream input = File.OpenRead(args[3]))
            {
                mapping.Output.XmlContent = input;
                signer.Sign(mapping);
            }
            // The cast expects Sign to have replaced XmlContent with a MemoryStream, and it throws
            // InvalidCastException otherwise.
            File.WriteAllBytes(args[4], ((MemoryStream)mapping.Output.XmlContent).ToArray());
            Console.WriteLine("signed {0} with {1} ({2}) into {3}", args[3], certificate.Subject, certificate.Thumbprint, args[4]);
            return 0;
        }
    }
}
