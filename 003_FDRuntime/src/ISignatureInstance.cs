/*
 * A COM-visible signing contract: choose a certificate by hash, then sign a mapping instance.
 */
using System.Runtime.InteropServices;

namespace FD.Runtime
{
    [Guid("6B0E4C1A-7F3D-4C52-9E61-2D8A5B4F0C13")]
    [ComVisible(true)]
    public interface ISignatureInstance
    {
        void SetSignatureCertificate(string certHash, bool currentUser);
        void Sign(MappingInstance instance);
    }
}
