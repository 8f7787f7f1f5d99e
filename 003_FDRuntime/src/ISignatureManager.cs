/*
 * A COM-visible factory contract that returns the signer for a given signature method.
 */
using System.Runtime.InteropServices;

namespace FD.Runtime
{
    [Guid("3F9A2D57-C8E1-4B06-A4D3-91E7C5B2F860")]
    [ComVisible(true)]
    public interface ISignatureManager
    {
        SignatureInstance GetInstance(SignatureMethod method);
    }
}
