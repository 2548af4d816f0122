/*
 * Serves the login page and answers its login requests. Each request reads its query, form and
 * session values first. A request with action doLogin checks the user's ID, password and
 * activation dates against the SYS_USERBASE table and writes a JSON reply with a result and a
 * message, then ends the response. Otherwise, on a first GET, the page clears the session, signs
 * the user out, and sets the system-type list and the page URL as attributes for the client
 * script. InjectScript uses the stored alert message to build a startup script.
 */
using System;
using System.Data;

public class Index : ProjBasePage, System.Web.SessionState.IRequiresSessionState
{
    protected System.Web.UI.HtmlControls.HtmlGenericControl ddlSysType;
    protected System.Web.UI.HtmlControls.HtmlGenericControl loginPanel;
    private string m_Action;
    private string m_KeyId;
    private string m_KeyPwd;
    private string m_KeySystype;
    private string m_AlertMsg;

    private void GetRequestValue()
    {
        m_Action = GetQueryString<string>("action");
        m_KeyId = GetQueryString<string>("id");
        // The ID and system type come from the query string, but the password comes from the
        // posted form.
        m_KeyPwd = Request.Form["pwd"];
        m_KeySystype = GetQueryString<string>("systype");
        m_AlertMsg = Session["msg"] != null ? Session["msg"].ToString() : "";
        // Clearing the message right after reading it means it is shown on only one render.
        Session["msg"] = null;
    }

    protected override bool IsCheckLogin
    {
        get { return false; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        GetRequestValue();

        switch (m_Action)
        {
            case "doLogin":
                Response.Clear();
                Response.Write(doLogin(m_KeyId, m_KeyPwd, m_KeySystype));
                // Ending the response here stops any page markup from following the JSON, so the
                // code below runs only for other actions.
                Response.End();
                break;
        }

        if (!IsPostBack)
        {
            // Opening the login page with a GET always drops the current session and the forms
            // sign-in.
            Session.Clear();
            System.Web.Security.FormsAuthentication.SignOut();
            var buildControl = new BuildControl();

            //初始化系統別
            ddlSysType.Attributes["source"] = buildControl.ArrayObjectFilter(buildControl.GetSysType());

            //取得原網址
            loginPanel.Attributes["url"] = GetPageUrl();
        }
    }

    private string doLogin(string id, string pwd, string sysType)
    {
        #region 驗證
        BaseClass.Data.DB db = BaseClass.Data.DB.CreateDB(ProjSettings.GetOdbcConnSettings(ProjSettings.DsnKinds.DTS_User));

        BaseClass.Data.DBParams parms;
        string sqlCmd;

        sqlCmd = @"
        select 
        UB_PWD as PASSWORD,
        UB_STARTDATE as STARTDATE, 
        UB_ENDDATE as ENDDATE
        from SYS_USERBASE
        where UB_USERID collate Chinese_Taiwan_Stroke_CS_AS=? 
        ";

        parms = new BaseClass.Data.DBParams();
        parms.Add(new BaseClass.Data.DBParam("@UR_ID", id));

        DataRow dr = null;
        // A failed query returns the raw exception text, which is not JSON, or wrongID when no row
        // matches the case-sensitive ID.
        if (!db.Query(ref dr, sqlCmd, parms.ToArray()))
        {
            if (db.Exception != null)
                return db.Exception.Message;
            else
                return msgObj(false, "wrongID");
        }

        //密碼確認
        if (BaseClass.Text.Encryption.AESDecode(dr["PASSWORD"].ToString(), ProjSettings.SystemEncryptkey) != pwd)
            return msgObj(false, "wrongPWD");

        //驗證使用權限
        //啟用日期
        if (System.Convert.ToInt32(BaseClass.Date.GetCurrentAdDate()) < BaseClass.Convert.ChangeType<int>(dr["STARTDATE"].ToString(), 0) ||
        BaseClass.Convert.ChangeType<int>(dr["STARTDATE"].ToString(), 0) == 0)
            return msgObj(false, "didNotActivate");

        //到期日
        if (System.Convert.ToInt32(BaseClass.Date.GetCurrentAdDate()) > BaseClass.Convert.ChangeType<int>(dr["ENDDATE"].ToString(), 0))
            return msgObj(false, "expired");

        #endregion

        // This is reached only when the password matches and today's date, as an integer, is
        // between the start and end dates; a start date of 0 or one that can't be parsed counts as
        // not activated.
        UserInfo.UserLogin(BaseClass.Text.SecureText(id), sysType);

        // The timeout falls back to 20 minutes when the setting can't be converted.
        Session.Timeout = BaseClass.Convert.ChangeType<int>(ProjSettings.TimeOut, 20);

        System.Web.Security.FormsAuthentication.SetAuthCookie(id, false);

        return msgObj(true, ProjSettings.ResolveURL("Common/main.aspx"));
    }

    private string msgObj(bool result, string msg)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("{");
        // The bool is written as a quoted "True" or "False" string, not as a JSON boolean.
        sb.Append(@"""result"": """ + result + @""",");
        sb.Append(@"""msg"": """ + msg.Replace(@"\", @"\\").Replace(@"""", @"\""") + @"""");
        sb.Append("}");
        return sb.ToString();
    }

    /// <summary>
    /// 注入Script
    /// </summary>
    public string InjectScript()
    {
        string strScript = "";

        strScript += "<script>";

        strScript += "var InjectScript = function(fn){";

        // fn can run twice, once after the test login values are filled in and again after the
        // alert closes.
        if (ProjSettings.ClientDebugMode && ProjSettings.GetAppSetting("Web_TestID", "") != "" && ProjSettings.GetAppSetting("Web_TestPWD", "") != "")
        {
            //帳號密碼注入
            strScript += "$('#txtID').val('" + ProjSettings.GetAppSetting("Web_TestID", "") + "');";
            strScript += "$('#txtPWD').val('" + ProjSettings.GetAppSetting("Web_TestPWD", "") + "');";
            strScript += "if (typeof fn === 'function') fn();";
        }

        if (m_AlertMsg != "")
        {
            // The stored message is used as a key into the l10n_Index strings, not as the text to
            // display.
            strScript += "$.alert($.localizedValue('" + m_AlertMsg + "', 'l10n_Index'),function(){if (typeof fn === 'function') fn();});";
        }

        strScript += "};";
        strScript += "</script>";

        return strScript;
    }
}
