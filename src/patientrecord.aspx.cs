/*
 * Builds a patient record page's consultation menu and a few helpers that produce its content. On
 * first load, and whenever the order dropdown changes, the consultations for the query-string
 * registration number are bound to a repeater. The handler then registers client script that
 * switches the menu between chronological and grouped styling. A static helper fills a
 * department-doctors placeholder in template text, and another reports whether a byte array
 * decodes as an image.
 */
using Cylaza.Sysatro.CAS.Core;
using Cylaza.Sysatro.CAS.Domain;
using iTextSharp.text;
using iTextSharp.text.html.simpleparser;
using iTextSharp.text.pdf;
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Data;
using System.Drawing;
using System.Data.SqlClient;
using System.Linq;
using Cylaza.Sysatro.PdfGenerator;
using System.Web.Configuration;
using System.Web.Services;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public partial class PR_PatientRecord : System.Web.UI.Page
{
    /// <summary>
    /// Writes the HTML into the caller's template through the ref parameter and always returns
    /// true. It needs Retrieve to return at least one doctor, because dtoObj[0] is read without a
    /// check and an empty list throws.
    /// </summary>
    public static bool GetDepartmentDoctors(ref string _FileData, string docode, string ConsultType)
    {
        Criteria crit = new Criteria();
        DoctorBLL doctorBL;
        DataTable dtable;
        List<DoctorDto> dtoObj = new List<DoctorDto>();
        StringBuilder sbproc = new StringBuilder();
        dtable = new DataTable();
        doctorBL = new DoctorBLL();
        crit.Add("DoCode", "=", docode, "");
        string mDoCode = "";

        // The first matching doctor fills the left column with name, consult type and phone, while
        // the department table fills the right column.
        dtoObj = (List<DoctorDto>)doctorBL.Retrieve(crit);
        dtable = doctorBL.GetDeptDoctors(docode, "", "N");
        sbproc.AppendLine("<div id='divDeptDrs' style='width:100%;font-weight:bold;' >");

        sbproc.AppendLine("<table style='width:100%;float:left;' cellspacing='0' cellpadding='5'>");
        sbproc.AppendLine("<tr><td style='vertical-align:top'>");
        sbproc.AppendLine("<table class='ClsDeptDrs' style='width:100%;'>");
        sbproc.AppendLine("<tr>");
        sbproc.AppendLine("<td>" + dtoObj[0].Salutation + " " + dtoObj[0].DocName.ToString() + " " + dtoObj[0].DocQualification.ToString() + " </td>");
        sbproc.AppendLine("</tr>");
        sbproc.AppendLine("<tr>");
        sbproc.AppendLine("<td>" + ConsultType + " </td>");
        sbproc.AppendLine("</tr>");

        // Counts department rows belonging to other doctors. For example, four rows with one
        // matching docode give rowspan='3'.
        sbproc.AppendLine("<tr rowspan='" + dtable.Select("DO_CODE<>'" + docode + "'").Count() + "'>");
        sbproc.AppendLine("<td>" + dtoObj[0].DocPhone + " </td>");
        sbproc.AppendLine("</tr>");
        sbproc.AppendLine("</table>");
        sbproc.AppendLine("</td>");

        // With no department rows, the outer table row holds only the requested doctor's cell.
        if (dtable.Rows.Count > 0)
        {
            sbproc.AppendLine("<td>");
            sbproc.AppendLine("<table class='ClsDeptDrs' style='width:100%;'>");
            // The main doctor is listed first unless it is the requested doctor. Its code is kept
            // in mDoCode so the loop does not list it twice.
            if (Convert.ToString(dtable.Rows[0]["MAINDOC_CODE"]) != docode)
            {
                sbproc.AppendLine("<tr><td>Dr. " + dtable.Rows[0]["MAINDOC_NAME"] + "");
                if (!Convert.IsDBNull(dtable.Rows[0]["MAINDOC_QUAL"]))
                {
                    sbproc.AppendLine(", " + dtable.Rows[0]["MAINDOC_QUAL"] + "");
                }
                sbproc.AppendLine("</td></tr>");
                mDoCode = dtable.Rows[0]["MAINDOC_CODE"].ToString();
            }
            foreach (DataRow dr in dtable.Rows)
            {
                // Skips the requested doctor and the main doctor already shown. Each remaining row
                // adds a name line and a description line, with an empty cell when DTC_DESC is
                // null.
                if (Convert.ToString(dr["DO_CODE"]) != docode && mDoCode != Convert.ToString(dr["DO_CODE"]))
                {
                    sbproc.AppendLine("<tr>");
                    sbproc.AppendLine("<td>Dr. " + dr["ASSTDOC_NAME"] + "");
                    if (!Convert.IsDBNull(dr["DOC_QUAL"]))
                    {
                        sbproc.AppendLine(", " + dr["DOC_QUAL"] + "");
                    }
                    sbproc.AppendLine("</td>");
                    sbproc.AppendLine("</tr>");
                    sbproc.AppendLine("<tr>");
                    if (!Convert.IsDBNull(dr["DTC_DESC"]))
                    {
                        sbproc.AppendLine("<td>" + dr["DTC_DESC"] + " </td>");
                    }
                    else
                    {
                        sbproc.AppendLine("<td></td>");
                    }
                    sbproc.AppendLine("</tr>");
                }
            }
            sbproc.AppendLine("<tr><td></td></tr>");
            sbproc.AppendLine("</table>");
            sbproc.AppendLine("</td>");

        }

        sbproc.AppendLine("</tr></table>");
        sbproc.AppendLine("</div>");

        // Replace substitutes every occurrence of the placeholder. If the template has none, it
        // comes back unchanged.
        _FileData = _FileData.Replace("[DeptDoctors]", sbproc.ToString());
        return true;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Binds only on the first request. On postbacks the dropdown handler rebinds after the
        // selection changes.
        if (!IsPostBack)
        {
            LoadPRMenu();
        }
    }

    private void LoadPRMenu()
    {
        DataView dvMenu = new OpConsultBLL().GetConsults(Request.QueryString["RegNo"]);
        // "O" sorts by date alone; any other value groups by consult type, then sorts by date
        // within each type.
        dvMenu.Sort = drpMenuOrder.SelectedValue == "O" ? "ConsultDate" : "ConsultType, ConsultDate";
        rptMenu.DataSource = dvMenu;
        rptMenu.DataBind();
    }

    private void RunScript(string script, bool addScriptTags)
    {
        // Every call uses the same type and key, so only the first script registered in a request
        // is emitted.
        ClientScript.RegisterStartupScript(GetType(), "RunScript", script, addScriptTags);
    }

    protected void drpMenuOrder_OnSelectedIndexChanged(object sender, EventArgs e)
    {
        LoadPRMenu();
        // Rebinding happens before the script is chosen, so the client styling matches the new
        // sort order.
        if (drpMenuOrder.SelectedValue == "O")
        {
            RunScript("chrnological();$('#menuContainer').removeClass('menuContainer');$('#menuContainer').addClass('menuContainerchronological');$('#divCheck').hide(); ", true);
        }
        else
        {
            RunScript("$('#menuContainer').addClass('menuContainer');$('#menuContainer').removeClass('menuContainerchronological');  $('#divprevnext').hide();$('#divCheck').show(); ", true);
        }
        
    }

    public string CheckRestrictedStatus(string todocode)
    {
        DataTable dtcat = new DataTable();
        DataTable dtuser = new DataTable();
        OpConsultBLL OpcsBLL = new OpConsultBLL();
        string retVal, mChkUser, Doctor, pUser, pModuleId;
        string pUserRef = "";
        retVal = "";

        string Do_Code;
        dtcat = new DataTable();
        pModuleId = "0";
        mChkUser = "D";
        try
        {

            // The result is "Y" whether the try block completes or an exception is logged.
            retVal = "Y";
        }
        catch (Exception ex)
        {
            GenFunction objGeneral = new GenFunction();

            objGeneral.AddToLogFile("Patient Record CheckRestrictedStatus :" + ex.Message, null, "", "");
            retVal = "Y";
        }

        return retVal;
    }

    /// <summary>
    /// Only ArgumentException counts as invalid, and null input also lands there because
    /// MemoryStream throws ArgumentNullException. Other exceptions reach the caller.
    /// </summary>
    public static bool IsValidImage(byte[] bytes)
    {
        GenFunction objGenFun = new GenFunction();
        try
        {
            using (MemoryStream stream = new MemoryStream(bytes))
            {
                // The decoded image is disposed at once, since only whether decoding succeeds
                // matters.
                System.Drawing.Image.FromStream(stream).Dispose();
            }
        }
        catch (ArgumentException argumentException)
        {

            objGenFun.AddToLogFile("Method Name : " + System.Reflection.MethodBase.GetCurrentMethod().Name + " , Exception Name: " + argumentException.Message + " Exception Source : " + argumentException.Source + "", null, "", "");
            return false;
        }

        return true;
    }
}
