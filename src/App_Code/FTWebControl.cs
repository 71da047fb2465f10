/*
 * Subclasses ASP.NET Button and Label without adding any members.
 */
using System.Web.UI.WebControls;

namespace FTWebControl
{
    public class FTWebButton : Button
    {
    }

    public class FTWebLabel : Label
    {
    }
}
