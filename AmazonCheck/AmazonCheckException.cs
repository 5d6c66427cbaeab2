/*
 * Defines two exception types: one holding a plain message, and one wrapping an Amazon error whose
 * message joins its Message and Code with a colon.
 */
using System;

namespace AmazonCheck
{
    public class AmazonCheckException : Exception
    {
        public AmazonCheckException(string inMessage)
            : base(inMessage)
        {
        }
    }

    public class AWSException : Exception
    {
        public Amazon.ErrorsError ErrorsError;
        public AWSException(Amazon.ErrorsError e)
            :base(e.Message + ":" + e.Code)
        {
            ErrorsError = e;
        }
    }
}
