/*
 * Drives the patient record page and its static helpers against the App_Data clinic data. TestPage
 * creates the designer controls itself, then runs the page for registration P1001 so the
 * consultation menu is bound; its helpers read that binding back or switch the menu order through
 * the change handler.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using Xunit;

public class PatientRecordTests
{
    private class TestPage : PR_PatientRecord
    {
        public TestPage()
        {
            // Controls must exist before ProcessRequest, since the page lifecycle binds them;
            // items C and O are the two selectable orders.
            drpMenuOrder = new DropDownList();
            drpMenuOrder.Items.Add("C");
            drpMenuOrder.Items.Add("O");
            rptMenu = new Repeater();
            ProcessRequest(new HttpContext(new HttpRequest("patientrecord.aspx", "http://localhost/patientrecord.aspx", "RegNo=P1001"), new HttpResponse(TextWriter.Null)));
        }

        public string Menu()
        {
            // The repeater is expected to hold a DataView; its ConsultDate values joined in
            // display order give a comparable string.
            return string.Join(",", ((DataView)rptMenu.DataSource).Cast<DataRowView>().Select(drv => drv["ConsultDate"]));
        }

        public string ChangeOrder(string order)
        {
            drpMenuOrder.SelectedValue = order;
            drpMenuOrder_OnSelectedIndexChanged(drpMenuOrder, EventArgs.Empty);
            // Each reorder must also register the RunScript startup script.
            Assert.True(ClientScript.IsStartupScriptRegistered(GetType(), "RunScript"));
            return Menu();
        }
    }

    [Fact]
    public void MenuOrderReloadsTheMenu()
    {
        TestPage page = new TestPage();
        // Default order is newest first; O reverses it and C restores it.
        Assert.Equal("2026-03-02,2026-02-05,2026-01-10", page.Menu());
        Assert.Equal("2026-01-10,2026-02-05,2026-03-02", page.ChangeOrder("O"));
        Assert.Equal("2026-03-02,2026-02-05,2026-01-10", page.ChangeOrder("C"));
        Assert.Equal("Y", page.CheckRestrictedStatus("D1"));
    }

    [Fact]
    public void GetDepartmentDoctorsFillsTheTeam()
    {
        string html = "<p>[DeptDoctors]</p>";
        Assert.True(PR_PatientRecord.GetDepartmentDoctors(ref html, "D2", "Follow-up"));
        // Line breaks are dropped so the Contains checks don't depend on how the markup is split.
        html = html.Replace(Environment.NewLine, "");
        foreach (string text in new[] { "Dr. Ravi Menon MBBS", "Follow-up", "220 0102", "Dr. Asha Rao, MD", "Dr. Kiran Das</td>", "Registrar" })
        {
            Assert.Contains(text, html);
        }
        Assert.DoesNotContain("[DeptDoctors]", html);
        Assert.DoesNotContain("Neha", html);
        html = "[DeptDoctors]";
        PR_PatientRecord.GetDepartmentDoctors(ref html, "D1", "New");
        html = html.Replace(Environment.NewLine, "");
        Assert.Contains("Dr. Ravi Menon, MBBS", html);
        Assert.DoesNotContain("Dr. Asha Rao,", html);
    }

    [Fact]
    public void IsValidImageLogsInvalidBytes()
    {
        string logFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "App_Data", "Log.txt");
        // Deleting the log first makes its existence prove that only the invalid bytes were
        // logged.
        File.Delete(logFile);
        MemoryStream stream = new MemoryStream();
        new Bitmap(2, 2).Save(stream, ImageFormat.Png);
        Assert.True(PR_PatientRecord.IsValidImage(stream.ToArray()));
        Assert.False(File.Exists(logFile));
        Assert.False(PR_PatientRecord.IsValidImage(new byte[] { 1, 2, 3 }));
        Assert.Contains("IsValidImage", File.ReadAllText(logFile));
    }
}
