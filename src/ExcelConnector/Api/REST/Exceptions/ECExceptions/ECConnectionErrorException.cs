/*
 * Exception that carries the URL of a failed connection in its settable url property.
 */
using System;

namespace ExcelConnector.Api.REST.Exceptions.ECExceptions
{
    class ECConnectionErrorException : Exception
    {
        public String url { get; set; }

        public ECConnectionErrorException(String url)
        {
            this.url = url;
        }
    }
}
