/*
 * Reads a stack-trace switch from the app settings and appends one timestamped line per call to
 * App_Data/Error.log, resolved through the current request.
 */
using System;
using System.Configuration;
using System.IO;
using System.Web;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static string EXCEPTION_STACKTRACE_STATUS
        {
            // Null when the key is absent, which makes WriteLog log only the message.
            get { return ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]; }
        }
    }

    public static class ErrorLog
    {
        #region Public Methods

        //writes the error to App_Data/Error.log, with the stack trace when the status is ON
        public static void WriteLog(string strPage, string strMethod, string strStackTraceStatus, Exception ex)
        {
            // Only the exact string "ON" selects the full ex.ToString() with stack trace; any
            // other value, null included, gives just ex.Message.
            string strError = strStackTraceStatus == "ON" ? ex.ToString() : ex.Message;
            // MapPath needs HttpContext.Current, so this works only while a request is being
            // served.
            File.AppendAllText(HttpContext.Current.Server.MapPath("~/App_Data/Error.log"),
                string.Format("{0:u} {1} {2}: {3}{4}", DateTime.Now, strPage, strMethod, strError, Environment.NewLine));
        }

        #endregion
    }
}
