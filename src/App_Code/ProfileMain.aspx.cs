/*
 * Lists the logged-in user's profiles in a grid and lets the user edit, delete or add them, with
 * adding capped at a configured maximum. On first load, Page_Load copies the user's profile data
 * into a three-column table, binds it sorted by id, and then enables or disables the add button
 * from the grid's row count. Query-string flags can also trigger a reload in a parent frame or a
 * delete. RowDataBound puts the pipe-joined name, id and template on each row's edit and delete
 * links; RowCommand splits them again to transfer to CreateProfile.aspx or to remove the profile.
 * Mobile requests get hyperlinks instead, and some columns are hidden.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using System.Collections.Generic;
using FTWebControl;
using FT;
using FT.GenericBL;
using FT.TradingBL;

public partial class ProfileMain : FT.BasePage
{

    #region private variables

    /// <summary>
    /// These back the public properties and are filled just before Server.Transfer, so the values
    /// can be read through this page instance during the transfer.
    /// </summary>
    private string strProfName = string.Empty;
    private string strProfId = string.Empty;
    private string strTempName = string.Empty;

    /// <summary>
    /// RowDataBound joins cell texts with this character and RowCommand splits on it, so field
    /// order must match in both places.
    /// </summary>
    char[] chPipeDelimeter = { '|' };
    /// <summary>
    /// LoadProfiles sets this before it binds the grid, and RowDataBound compares it with each
    /// row's id cell. On a request that never calls LoadProfiles it stays empty.
    /// </summary>
    private string strDefProfId = string.Empty;
    protected string strCSS = string.Empty;
    #endregion

    /// <summary>
    /// Read from the session at the start of Page_Load. LoadProfiles and both delete paths need it
    /// to be set.
    /// </summary>
    FT.TradingBL.User objUser;
    /// <summary>
    /// Set first thing in Page_Load; RowDataBound and RowCommand read it to choose the mobile or
    /// desktop behaviour.
    /// </summary>
    protected bool IsMobileRequest = false;

    #region Properties

    public string ProfileName
    {
        get { return strProfName; }
        set { strProfName = value; }
    }

    public string ProfileId
    {
        get { return strProfId; }
        set { strProfId = value; }
    }

    public string TempName
    {
        get { return strTempName; }
        set { strTempName = value; }
    }

    #endregion

    #region Page Events
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            btnAddNewProf.Focus();
            // Must be set before LoadProfiles, which reads this user's profile table.
            objUser = SessionManager.GetLoggedinUser;
            IsMobileRequest = Utility.IsMobileDevice();//set the flag for mobile request
           
            strCSS = Utility.IncludeCSS("Grid");
            if (IsMobileRequest)
            {
                PMUC1.CreatePageMenu("Profile");
            }

            if (!this.Page.IsPostBack)
            {
                // A non-numeric setting throws here, and the catch below logs the error.
                int iMaxProfiles = Convert.ToInt32(ConfigManager.MAX_PROFILE_COUNT);
                LoadProfiles();
                // Must follow LoadProfiles because it counts the rows the grid has just bound. For
                // example, with a maximum of 5 and 5 rows, the add button is disabled.
                ValidateMaxProfiles(iMaxProfiles);
                if(Request.QueryString.Count > 0)
                {
                    if (Request.QueryString["loadMkt"] != null)
                    {
                        string strMktFlag = Request.QueryString["loadMkt"];
                        // Only the value "1", ignoring surrounding spaces, triggers the reload.
                        if(strMktFlag.Trim()=="1")
                        { 
                            ReloadMarketWatch();
                        }
                    }
                    
                    // This is the same query-string shape the mobile Delete hyperlink builds: PId
                    // plus Mode=D.
                    if(Request.QueryString["Mode"] == "D")
                    {
                        FT.TradingBL.Profile objProfile = new FT.TradingBL.Profile();
                        objProfile.UserCode = objUser.UserCode;
                        // If PId is absent, calling ToString on null throws, and the outer catch
                        // logs it.
                        objProfile.ProfileId = Request.QueryString["PId"].ToString();
                        int iRet = objProfile.Remove(objUser.UserInfo.OCProfileDBConString);
                        if (iRet == 0)
                        {
                            // After a successful remove (return code 0), the session user's
                            // profile list is refreshed, then the grid is rebound and the limit
                            // rechecked.
                            FT.SessionManager.GetLoggedinUser.ProfileList = FT.SessionManager.GetLoggedinUser.GetProfileList();
                            LoadProfiles();
                            ValidateMaxProfiles(iMaxProfiles);
                        }
                        else
                        {
                            lblStatus.Text = "Error occurrred when removing the profile";
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("ProfileMain.aspx", "PageLoad", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// If the user has no profile table, dtProfile stays null and the grid is bound to null, so it
    /// shows no rows.
    /// </summary>
    private void LoadProfiles()
    {
        try
        {
            DataTable dtMWProfiles = objUser.MWProfiles;
            DataTable dtProfile = null;
            if (dtMWProfiles != null)
            {
                DataRowCollection drcProfiles = dtMWProfiles.Rows;
                // One array is reused for every row; Rows.Add copies its values into a new
                // DataRow, so later overwrites don't change rows already added.
                string[] strRow = new string[3];
                dtProfile = CreateDataTable();
                // The first element returned by DefaultProfile is taken as the default profile id
                // used for row highlighting.
                strDefProfId = objUser.DefaultProfile()[0];
                foreach (DataRow drProfile in drcProfiles)
                {
                    strRow[0] = drProfile["ProfileName"].ToString();
                    strRow[1] = drProfile["ProfileId"].ToString();
                    strRow[2] = drProfile["TemplateName"].ToString();
                    dtProfile.Rows.Add(strRow);
                }
            }
            // Only mobile requests show message PR9 when there is no table.
            if (dtProfile == null && IsMobileRequest)
            {
                lblStatus.Text = MsgManager.GetMsgCodeValue("PR9");
            }
            BindProfileData(dtProfile);
        }
        catch (Exception ex)
        {
            throw new Exception("ProfileMain CreateProfile", ex);
        }
    }

    /// <summary>
    /// A row count at or above the limit disables adding; below it, adding is enabled again.
    /// </summary>
    private void ValidateMaxProfiles(int iMaxProfiles)
    {
        if (grdProfileMain.Rows.Count >= iMaxProfiles)
        {
            btnAddNewProf.Enabled = false;
        }
        else
        {
            btnAddNewProf.Enabled = true;
        }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Column order matches the strRow indices in LoadProfiles: name, id, template.
    /// </summary>
    public DataTable CreateDataTable()
    {
        DataTable dtProfile = new DataTable();
        dtProfile.Columns.Add("ProfileName", typeof(string));
        dtProfile.Columns.Add("ProfileId", typeof(string));
        dtProfile.Columns.Add("TemplateName", typeof(string));
        return dtProfile;
    }

    public void BindProfileData(DataTable dtProfile)
    {
        try
        {
            if (dtProfile != null)
            {
                // Binding a DataTable uses its default view, so the grid follows this sort. Ids
                // are strings, so "10" sorts before "2".
                dtProfile.DefaultView.Sort = "ProfileId asc";
            }
            grdProfileMain.DataSource = dtProfile;
            grdProfileMain.DataBind();
        }
        catch (Exception ex)
        {
            throw new Exception("ProfileMain BindProfileData", ex);
        }
    }

    public void ReloadMarketWatch()
    {
        // If the page was opened as a popup, this calls ReloadMarketWatch on the opener's parent
        // frame fraNetNet; otherwise it calls it on its own parent's frame. The script key is
        // empty, so a second registration with the same type and key in one request is ignored.
        this.Page.ClientScript.RegisterClientScriptBlock(GetType(), "", "<script>if(window.opener){window.opener.parent.frames.fraNetNet.ReloadMarketWatch();}else{window.parent.frames.fraNetNet.ReloadMarketWatch();}</script>");
    }

    #endregion

    #region Control Events

    protected void grdProfileMain_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        LinkButton lnkSource = (LinkButton)e.CommandSource;
        string strCommand = lnkSource.CommandName;
        // For edit the command holds name|id|template; for delete it holds only name|id, so index
        // 2 is read only on the edit path.
        string[] strValues = strCommand.Split(chPipeDelimeter);
        if (lnkSource.ID == "lnkEdit")
        {
            strProfName = strValues[0];
            strProfId = strValues[1];
            strTempName = strValues[2];
            // preserveForm is false, so this page's form and query-string values are not passed to
            // CreateProfile.aspx.
            Server.Transfer("~/Trading/CreateProfile.aspx", false);
        }
        // Desktop only; mobile deletion goes through the Mode=D query string handled in Page_Load.
        if (!IsMobileRequest && lnkSource.ID == "lnkDelete")
        {
            FT.TradingBL.Profile objProfile = new FT.TradingBL.Profile(objUser.UserInfo.OCProfileDBConString, strValues[1], strValues[0], objUser.UserCode);
            if (objProfile.Remove(objUser.UserInfo.OCProfileDBConString) == 0)
            {
                FT.SessionManager.GetLoggedinUser.ProfileList = FT.SessionManager.GetLoggedinUser.GetProfileList();
                LoadProfiles();
                int iMaxProfiles = Convert.ToInt32(ConfigManager.MAX_PROFILE_COUNT);
                ValidateMaxProfiles(iMaxProfiles);
                ReloadMarketWatch();
                // Returning here keeps the error message below from showing after a successful
                // remove.
                return;
            }
            lblStatus.Text = "Error occurrred when removing the profile";
        }
    }

    protected void grdProfileMain_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            GridViewRow gvRow = e.Row;
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int i = 0; i < e.Row.Cells.Count; i++)
                {
                    // Each header cell's text is treated as a key and replaced with its
                    // culture-specific name.
                    string strHeader = ResourceManager.GetCultureSpecificNames(e.Row.Cells[i].Text);
                    e.Row.Cells[i].Text = strHeader;
                }
            }
            if (gvRow.RowType == DataControlRowType.DataRow)
            {
                // Cell 1 holds the profile id, so the default profile's row gets the highlight
                // class.
                if (strDefProfId == gvRow.Cells[1].Text)
                {
                    gvRow.CssClass = "defProfileSel";
                }
                LinkButton lnkEdit = (LinkButton)gvRow.FindControl("lnkEdit");
                // For example, a row Alpha, 3, -1 gives "Alpha|3|-1". This runs before -1 is shown
                // as Default, so the edit command still carries -1.
                lnkEdit.CommandName = string.Concat(gvRow.Cells[0].Text, chPipeDelimeter[0].ToString(), gvRow.Cells[1].Text, chPipeDelimeter[0].ToString(), gvRow.Cells[2].Text);
                lnkEdit.CssClass = "lnkTxt";

                LinkButton lnkDelete = (LinkButton)gvRow.FindControl("lnkDelete");
                lnkDelete.CommandName = string.Concat(gvRow.Cells[0].Text, chPipeDelimeter[0].ToString(), gvRow.Cells[1].Text);
                lnkDelete.CssClass = "lnkTxt";

                if (e.Row.Cells[2].Text == "-1")
                {
                    e.Row.Cells[2].Text = "Default";
                }
                if (IsMobileRequest)
                {
                    string strPId = e.Row.Cells[1].Text;
                    // The shared name field is overwritten on every row, so after binding it holds
                    // the last row's name.
                    strProfName = e.Row.Cells[0].Text;

                    HyperLink lnkProfile = new HyperLink();
                    lnkProfile.Text = e.Row.Cells[0].Text;
                    lnkProfile.CssClass = "lnkTxt";
                    lnkProfile.NavigateUrl = "~/LBS/MarketWatchM.aspx?PId=" + strPId + "&PName=" + strProfName;
                    e.Row.Cells[0].Controls.Add(lnkProfile);

                    HyperLink lnkRemove = new HyperLink();
                    lnkRemove.Text = "Delete";
                    lnkRemove.CssClass = "lnkTxt";
                    lnkRemove.NavigateUrl = "~/LBS/ProfileMainM.aspx?PId=" + strPId + "&PName=" + strProfName + "&Mode=D";
                    e.Row.Cells[1].Controls.Add(lnkRemove);
                }
            }
            // This runs for header, data and any other row types, and assumes at least five cells;
            // on mobile only the first two columns stay visible.
            if (IsMobileRequest)
            {
                if (gvRow.RowType == DataControlRowType.Header)
                {
                    e.Row.Cells[1].Text = "";
                }
                e.Row.Cells[1].Visible = true;
                e.Row.Cells[2].Visible = false;
                e.Row.Cells[3].Visible = false;
                e.Row.Cells[4].Visible = false;
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("ProfileMain.aspx", "RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void btnAddNewProf_Click(object sender, EventArgs e)
    {
        // Only the id and name are cleared; TempName keeps whatever value it had.
        ProfileId = "";
        ProfileName = "";
        Server.Transfer("~/Trading/CreateProfile.aspx", false);
    }

    #endregion

    protected UserControls_PopupHeader PopupHeader1;
    protected System.Web.UI.WebControls.GridView grdProfileMain;
    protected FTWebButton btnAddNewProf;
    protected FTWebControl.FTWebLabel lblStatus;
    protected PageMenuMUC PMUC1;
    protected HtmlForm frmProfileMain;
}
