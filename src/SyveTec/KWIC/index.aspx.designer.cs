namespace SyveTec
{
    public partial class index
    {
        protected global::AjaxControlToolkit.ToolkitScriptManager ToolkitScriptManager;
        protected global::System.Web.UI.WebControls.CheckBox cbXray;
        protected global::System.Web.UI.WebControls.Label lblWarningMaxLen;
        protected global::System.Web.UI.WebControls.CheckBox cbCaseSensitive;
        protected global::System.Web.UI.WebControls.TextBox txtSearch;
        protected global::AjaxControlToolkit.AutoCompleteExtender autoComplete;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revSearch;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvtxtSearch;
        protected global::System.Web.UI.WebControls.RadioButtonList rblAndOrNot;
        protected global::System.Web.UI.WebControls.Label lblDBError;
        protected global::System.Web.UI.WebControls.Panel detailsPanel;
        protected global::System.Web.UI.WebControls.Label lblSentences;
        protected global::System.Web.UI.WebControls.Label lblCSList;
        protected global::System.Web.UI.WebControls.ListBox lboxSentences;
        protected global::System.Web.UI.WebControls.ListBox lboxCS;
        protected global::System.Web.UI.WebControls.Label lblNECS;
        protected global::System.Web.UI.WebControls.Label lblANECS;
        protected global::System.Web.UI.WebControls.ListBox lboxNECS;
        protected global::System.Web.UI.WebControls.ListBox lboxANECS;
        protected global::System.Web.UI.WebControls.Label lblRS;
        protected global::System.Web.UI.WebControls.ListBox lboxRS;
        protected global::System.Web.UI.WebControls.Label lblSRText;
        protected global::System.Web.UI.WebControls.ListView lvSearchResults;
        protected global::System.Web.UI.WebControls.DataPager DataPager;
    }
}
