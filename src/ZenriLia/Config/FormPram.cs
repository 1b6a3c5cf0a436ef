/*
 * Holds what is needed to open a form: a report, form type, start argument and title. GetReport
 * pulls the report back out of an open form.
 */
using System;
using System.Windows.Forms;
using ZenriLia.DbOp;

namespace ZenriLia.Config
{
    public class FormPram
    {
        public IReport Report { get; set; } = null;
        public Type Type { get; set; }

        public object StartParam { get; set; }
        public string Title { get; set; } = "";
        //获得报表
        public static IReport GetReport(Form frm)
        {
            // Any form that is not a FrmReport yields null.
            var f = frm as FrmReport;
            if (f != null)
                return f.Report;
            return null;
        }
    }
}
