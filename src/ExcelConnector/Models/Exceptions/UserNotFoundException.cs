/*
 * Exception that carries the user name which could not be found. No message is set.
 */
using System;

namespace ExcelConnector.Models.Exceptions
{
    public class UserNotFoundException : Exception
    {
        public string UserName;

        public UserNotFoundException(string userName)
        {
            UserName = userName;
        }

    }
}
