public partial class PR_PatientRecord
{
    protected global::System.Web.UI.WebControls.DropDownList drpMenuOrder;
    protected global::System.Web.UI.WebControls.Repeater rptMenu;
}
