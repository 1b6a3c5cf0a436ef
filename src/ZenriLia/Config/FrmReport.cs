using System.Windows.Forms;

namespace ZenriLia.Config
{
    /// <summary>
    /// 报表页
    /// </summary>
    public class FrmReport : Form
    {
        public FrmReport(IReport report)
        {
            Report = report;
            Text = report.Name;
        }

        public IReport Report { get; }
    }
}
