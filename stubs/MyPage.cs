// Stand-in for the MyPage pager control: first / previous / next / last buttons and a
// "page x/y" label. RecordCount and PageSize give the page count; GotoPageIndex raises OnPageChange.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MyPage
{
    public class ctlMyPage : UserControl
    {
        private readonly Button btnFirst = new Button();
        private readonly Button btnPre = new Button();
        private readonly Button btnNext = new Button();
        private readonly Button btnLast = new Button();
        private readonly Label lblTip = new Label();
        private int recordCount;
        private int pageSize;
        private int pageIndex = 1;
        private string firstCaption;
        private string preCaption;
        private string nextCaption;
        private string lastCaption;
        private string tipCaption;

        public ctlMyPage()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            foreach (Button b in new[] { btnFirst, btnPre, btnNext, btnLast })
            {
                b.Size = new Size(60, 23);
                b.Margin = new Padding(0, 1, 4, 0);
                panel.Controls.Add(b);
            }
            lblTip.AutoSize = true;
            lblTip.Margin = new Padding(4, 6, 0, 0);
            panel.Controls.Add(lblTip);
            Controls.Add(panel);
            btnFirst.Click += (s, e) => GotoPageIndex(1);
            btnPre.Click += (s, e) => GotoPageIndex(pageIndex - 1);
            btnNext.Click += (s, e) => GotoPageIndex(pageIndex + 1);
            btnLast.Click += (s, e) => GotoPageIndex(PageCount);
            UpdateView();
        }

        public event EventHandler OnPageChange;

        // Setting these only updates the label and buttons.
        public int RecordCount
        {
            get { return recordCount; }
            set { recordCount = value; UpdateView(); }
        }

        public int PageSize
        {
            get { return pageSize; }
            set { pageSize = value; UpdateView(); }
        }

        public string SQLText { get; set; }
        public string SQLText2 { get; set; }
        public string T_SkipCaption { get; set; }
        public object T_Parameters { get; set; }

        public string T_FirstCaption
        {
            get { return firstCaption; }
            set { firstCaption = value; UpdateView(); }
        }

        public string T_PreCaption
        {
            get { return preCaption; }
            set { preCaption = value; UpdateView(); }
        }

        public string T_NextCaption
        {
            get { return nextCaption; }
            set { nextCaption = value; UpdateView(); }
        }

        public string T_LastCaption
        {
            get { return lastCaption; }
            set { lastCaption = value; UpdateView(); }
        }

        // Label template with {pageindex}, {pagecount}, {recordcount}, {pagesize}.
        public string T_TipCaption
        {
            get { return tipCaption; }
            set { tipCaption = value; UpdateView(); }
        }

        private int PageCount
        {
            get
            {
                if (pageSize <= 0 || recordCount <= 0)
                {
                    return 1;
                }
                return (int)((recordCount + (long)pageSize - 1) / pageSize);
            }
        }

        public int GetCurrPageIndex()
        {
            return pageIndex;
        }

        public void GotoPageIndex(int index)
        {
            pageIndex = Math.Max(1, Math.Min(PageCount, index));
            UpdateView();
            OnPageChange?.Invoke(this, EventArgs.Empty);
        }

        private void UpdateView()
        {
            int count = PageCount;
            btnFirst.Text = string.IsNullOrEmpty(firstCaption) ? "首页" : firstCaption;
            btnPre.Text = string.IsNullOrEmpty(preCaption) ? "上一页" : preCaption;
            btnNext.Text = string.IsNullOrEmpty(nextCaption) ? "下一页" : nextCaption;
            btnLast.Text = string.IsNullOrEmpty(lastCaption) ? "尾页" : lastCaption;
            btnFirst.Enabled = btnPre.Enabled = pageIndex > 1;
            btnNext.Enabled = btnLast.Enabled = pageIndex < count;
            if (string.IsNullOrEmpty(tipCaption))
            {
                lblTip.Text = "第" + pageIndex + "/" + count + "页";
            }
            else
            {
                lblTip.Text = tipCaption.Replace("{pageindex}", pageIndex.ToString())
                    .Replace("{pagecount}", count.ToString())
                    .Replace("{recordcount}", recordCount.ToString())
                    .Replace("{pagesize}", pageSize.ToString());
            }
        }
    }
}
