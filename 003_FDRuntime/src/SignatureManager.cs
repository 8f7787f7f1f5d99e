/*
 * COM-visible factory that maps a SignatureMethod value to the matching SignatureInstance
 * subclass. Each call returns a new object, so a certificate set on one instance does not carry
 * over to another.
 */
using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;

namespace FD.Runtime
{
    [Guid("009DCFC0-DC5E-4FC7-9950-71B4610C7CA9")]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("FD.Runtime.SignatureManager.1")]
    public class SignatureManager : ISignatureManager
    {
        public SignatureInstance GetInstance(SignatureMethod method)
        {
            SignatureInstance instance = null;
            switch (method)
            {
                case SignatureMethod.FACTURAE:
                    instance = new SignatureInstanceES();
                    break;
                case SignatureMethod.COSTA_RICA_ELECTRONIC_INVOICE:
                    instance = new SignatureInstanceCR();
                    break;
                // Any other value, including integers cast to the enum, ends in
                // SignatureMethodNotFound rather than a null instance.
                default:
                    throw new SignatureMethodNotFound(method);
            }
            return instance;
        }
    }
}
