/*
 * A COM-visible list of the signature formats a signer can be requested for.
 */
using System.Runtime.InteropServices;

namespace FD.Runtime
{
    [ComVisible(true)]
    public enum SignatureMethod
    {
        FACTURAE,
        COSTA_RICA_ELECTRONIC_INVOICE
    }
}
