// Stand-in for AjaxControlToolkit's ToolkitScriptManager: the masters place it where the toolkit's
// script manager stood; it is the framework's ScriptManager (partial rendering, startup scripts).
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class ToolkitScriptManager : ScriptManager
    {
    }
}
