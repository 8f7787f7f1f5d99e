/*
 * Exception thrown by the signature factory for a method it has no implementation for.
 */
using System;

namespace FD.Runtime
{
    public class SignatureMethodNotFound : Exception
    {
        public SignatureMethodNotFound(SignatureMethod method) : base(String.Format("Invalid signature method! method: {0}", method)) { }
    }
}
