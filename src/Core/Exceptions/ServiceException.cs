/*
 * Thrown when a server file request comes back with an error status.
 */
using System;

namespace MobileTH.Core.Exceptions 
{
    public class ServiceException : Exception
    {
        public ServiceException()
        {}

        public ServiceException(string message) : base(message)
        {}
    }
}
