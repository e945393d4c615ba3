namespace SyveTec
{
    public partial class Dashboard
    {
        protected global::System.Web.UI.WebControls.Label lblAdminName;
        protected global::System.Web.UI.WebControls.TextBox txtBoxAdminName;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.Label lblAdminPass;
        protected global::System.Web.UI.WebControls.TextBox txtBoxAdminPass;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.Button btnLogin;
        protected global::System.Web.UI.WebControls.Label lblUserNotExistsError;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revAN;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revAP;
        protected global::System.Web.UI.WebControls.Panel DataEntryPanel;
        protected global::System.Web.UI.WebControls.Label lblkwIdentifier1;
        protected global::System.Web.UI.WebControls.Label lblkwIdentifier2;
        protected global::System.Web.UI.WebControls.Label lblkwIdentifier3;
        protected global::System.Web.UI.WebControls.Label lblHTTP;
        protected global::System.Web.UI.WebControls.TextBox txtBoxIdentifier1;
        protected global::System.Web.UI.WebControls.Label lblDOT1;
        protected global::System.Web.UI.WebControls.TextBox txtBoxIdentifier2;
        protected global::System.Web.UI.WebControls.Label lblDOT2;
        protected global::System.Web.UI.WebControls.TextBox txtBoxIdentifier3;
        protected global::System.Web.UI.WebControls.DropDownList DomainDropDownList;
        protected global::System.Web.UI.WebControls.Label lblSentence;
        protected global::System.Web.UI.WebControls.Label lblWarningMaxLen;
        protected global::System.Web.UI.WebControls.Button btnAddURL;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rvfI1;
        protected global::System.Web.UI.WebControls.Label lblDBTranscationStatus;
        protected global::System.Web.UI.WebControls.Label lblInsertExists;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revI1;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revI2;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revI3;
        protected global::System.Web.UI.WebControls.Label lblNoIdentifierError;
        protected global::System.Web.UI.WebControls.Label lblBadUrlOrder;
    }
}
