/*
 * Page helpers: session storage of the logged-in User, a profile-count setting, mobile detection,
 * stylesheet links and localized text lookup. Most of them read HttpContext.Current, so they work
 * only during a request.
 */
using System;
using System.Configuration;
using System.Web;
using FT.TradingBL;

namespace FT
{
    public class BasePage : System.Web.UI.Page
    {
    }

    public static class SessionManager
    {
        #region Properties

        public static User GetLoggedinUser
        {
            // The "as" cast yields null when nothing is stored or the entry is not a User.
            get { return HttpContext.Current.Session["LoggedinUser"] as User; }
            set { HttpContext.Current.Session["LoggedinUser"] = value; }
        }

        #endregion
    }

    public static class ConfigManager
    {
        public static string MAX_PROFILE_COUNT
        {
            // Returned as the raw string, null when the key is absent; callers parse it
            // themselves.
            get { return ConfigurationManager.AppSettings["MAX_PROFILE_COUNT"]; }
        }
    }

    public static class Utility
    {
        #region Public Methods

        public static bool IsMobileDevice()
        {
            return HttpContext.Current.Request.Browser.IsMobileDevice;
        }

        public static string IncludeCSS(string strName)
        {
            // With "Main", "~/CSS/Main.css" is turned into a path from the site root, such as
            // /app/CSS/Main.css under an application at /app.
            return "<link rel=\"stylesheet\" type=\"text/css\" href=\"" + VirtualPathUtility.ToAbsolute("~/CSS/" + strName + ".css") + "\" />";
        }

        #endregion
    }

    public static class MsgManager
    {
        public static string GetMsgCodeValue(string strMsgCode)
        {
            return ResourceManager.GetCultureSpecificNames(strMsgCode);
        }
    }

    public static class ResourceManager
    {
        public static string GetCultureSpecificNames(string strName)
        {
            string strValue = HttpContext.GetGlobalResourceObject("Resource", strName) as string;
            // A missing entry in the global "Resource" file falls back to the key itself, so the
            // code shows instead of blank text.
            return strValue ?? strName;
        }
    }
}
