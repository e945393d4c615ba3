namespace SyveTec.KWIC
{
    public partial class MasterPage
    {
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Image Image;
        protected global::System.Web.UI.WebControls.Label WebsiteNavigator;
        protected global::System.Web.UI.WebControls.Menu NavigationMenu;
        protected global::System.Web.UI.WebControls.SiteMapDataSource SiteMapDataSource;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
