using System;

namespace BimlFlex.Handlers
{
    public static class ErrorHandler
    {
        /// <summary>
        /// The innermost exception, which names the cause where Entity Framework and the database
        /// wrap it.
        /// </summary>
        public static Exception ProcessException(Exception exception)
        {
            while (exception.InnerException != null)
                exception = exception.InnerException;
            return exception;
        }
    }
}
