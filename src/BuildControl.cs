/*
 * Builds value/text pairs from the SysType app setting and serializes lists to JSON.
 */
using System.Collections.Generic;

public class BuildControl
{
    public List<object> GetSysType()
    {
        var list = new List<object>();
        foreach (string item in ProjSettings.GetAppSetting("SysType", "").Split(';'))
            list.Add(new { value = item.Split(':')[0], text = item.Split(':')[1] });
        return list;
    }

    public string ArrayObjectFilter(List<object> source)
    {
        return new System.Web.Script.Serialization.JavaScriptSerializer().Serialize(source);
    }
}
