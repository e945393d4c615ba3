// Stand-in for AjaxControlToolkit's ToolkitScriptManager, which NuGet does not serve here:
// a plain System.Web.UI.ScriptManager.
namespace AjaxControlToolkit
{
    /// <summary>
    /// Unlike the toolkit's manager, this one does not combine scripts.
    /// </summary>
    public class ToolkitScriptManager : System.Web.UI.ScriptManager
    {
    }
}
