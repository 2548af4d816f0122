/// <summary>
/// Stores the signed-in user's ID and system type in the current session.
/// </summary>
public static class UserInfo
{
    public static void UserLogin(string id, string sysType)
    {
        var session = System.Web.HttpContext.Current.Session;
        session["UserID"] = id;
        session["SysType"] = sysType;
    }
}
