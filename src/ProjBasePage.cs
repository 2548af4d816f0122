/// <summary>
/// Before page load, a page with no UserID in the session is redirected to index.aspx, unless a
/// subclass overrides IsCheckLogin to return false. Query-string values are read as typed values
/// and fall back to the type's default when conversion fails.
/// </summary>
public class ProjBasePage : System.Web.UI.Page
{
    protected virtual bool IsCheckLogin
    {
        get { return true; }
    }

    protected override void OnLoad(System.EventArgs e)
    {
        if (IsCheckLogin && Session["UserID"] == null)
        {
            Session["msg"] = "notLogin";
            Response.Redirect(ProjSettings.ResolveURL("index.aspx"));
        }
        base.OnLoad(e);
    }

    public T GetQueryString<T>(string key)
    {
        return BaseClass.Convert.ChangeType<T>(Request[key], default(T));
    }

    public string GetPageUrl()
    {
        return Request.Path;
    }
}
