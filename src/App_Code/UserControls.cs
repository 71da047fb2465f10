using System.Web.UI;
using System.Web.UI.WebControls;

public class UserControls_PopupHeader : UserControl
{
}

//the mobile page menu: UserControls/PageMenuMUC.ascx
public class PageMenuMUC : UserControl
{
    #region Public Methods

    //shows the menu, the link of the given page disabled
    public void CreatePageMenu(string strPageName)
    {
        Visible = true;
        // The link id must be "lnk" plus the page name, e.g. "lnkHome" for "Home"; with no match,
        // all links stay enabled.
        HyperLink lnkPage = FindControl("lnk" + strPageName) as HyperLink;
        if (lnkPage != null)
        {
            lnkPage.Enabled = false;
        }
    }

    #endregion
}
