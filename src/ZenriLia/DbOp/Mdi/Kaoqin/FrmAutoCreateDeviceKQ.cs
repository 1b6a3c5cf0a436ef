/*
 * Generates a year of attendance records for every device and posts them to the server, alongside
 * static helpers that turn a month of day entries into kq_json, rd_json and total arguments.
 * BtnCreate_Click reads the year, the rest pattern and the overwrite flag, then starts a worker
 * thread. The worker loops over months 1–12 and over every device in each month. For each device
 * it loads stored days with LoadDays, fills working days with configured hours and with the
 * projects whose date range covers the day, and saves the result with GetKqArgs. isRunning and
 * isExit are shared between the UI thread and the worker, and all control updates from the worker
 * go through InvokeIfOpen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ryCommon;
using ryControls;
using RyWeb;
using FennoNo;

namespace ZenriLia.DbOp.Mdi.Kaoqin
{
    public class FrmAutoCreateDeviceKQ : SKinForm
    {
        private DateTimePickerEX DtTime;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton Rb1to6;
        private System.Windows.Forms.RadioButton Rb1to5;
        private System.Windows.Forms.RadioButton Rb1day;
        private System.Windows.Forms.CheckBox ChkCoverDb;
        private ButtonEx BtnCreate;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.ComponentModel.IContainer components = null;

        public FrmAutoCreateDeviceKQ()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Set when a run starts and cleared by End. A click while it is true asks the run to stop
        /// and does not start another.
        /// </summary>
        bool isRunning = false;
        /// <summary>
        /// Checked by the worker before each month, each device and each day. It is set by a second
        /// click or by Dispose.
        /// </summary>
        bool isExit = false;

        /// <summary>
        /// Writes each day as an object with fixed lower-case keys, the same keys LoadDays reads
        /// back, so the two must change together. YF_Percent is not written; LoadDays takes it from
        /// its caller.
        /// </summary>
        internal static string GetJson(List<DeviceKQ_Item_Info> list)
        {
            JArray j = new JArray();
            for (int i = 0; i < list.Count; i++)
            {
                var p = list[i];
                JObject obj = new JObject();
                obj.Add("day", p.Day);
                obj.Add("gz1", p.GZ1);
                obj.Add("gz2", p.GZ2);

                obj.Add("gz1_rd", p.GZ1_RD);
                obj.Add("gz2_rd", p.GZ2_RD);

                obj.Add("gz1_hours", p.GZ1_Hours);
                obj.Add("gz2_hours", p.GZ2_Hours);

                obj.Add("gz1_rd_weight", p.GZ1_RD_Weight);
                obj.Add("gz2_rd_weight", p.GZ2_RD_Weight);

                obj.Add("gz1_total_weight", p.GZ1_RD_TotalWeight);
                obj.Add("gz2_total_weight", p.GZ2_RD_TotalWeight);
                j.Add(obj);
            }
            string str = JsonConvert.SerializeObject(j, new JsonSerializerSettings()
            {
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            });
            return str;
        }
        /// <summary>
        /// Totals the month's hours per project SN. Each shift's hours are split among that shift's
        /// projects by weight share, or evenly when the total weight is not positive, then scaled
        /// by YF_Percent. Example: GZ1_Hours 8, GZ1_RD "A;B", weights "1;3", total 4 and YF_Percent
        /// 0.5 give A 8×0.25×0.5 = 1 and B 8×0.75×0.5 = 3.
        /// </summary>
        internal static string GetRdJson(List<DeviceKQ_Item_Info> list)
        {
            JArray j = new JArray();
            Dictionary<string, double> dic = new Dictionary<string, double>();
            for (int i = 0; i < list.Count; i++)
            {
                var p = list[i];
                string[] rds1 = p.GZ1_RD.Split(';');
                string[] rds2 = p.GZ2_RD.Split(';');
                string[] ws1 = p.GZ1_RD_Weight.Split(';');
                string[] ws2 = p.GZ2_RD_Weight.Split(';');
                if (rds1 != null && rds1.Length > 0)
                {
                    for (int r = 0; r < rds1.Length; r++)
                    {
                        string rdsn = rds1[r];
                        // An empty GZ1_RD splits into one empty piece, which is skipped, so a day
                        // without projects adds nothing.
                        if (rdsn.Length == 0)
                            continue;
                        // The even share divides by the count of split pieces, including empty
                        // ones skipped above.
                        double bl = 1.0 / rds1.Length;
                        if (p.GZ1_RD_TotalWeight > 0)
                        {
                            bl=ws1[r].ToDouble() / p.GZ1_RD_TotalWeight;
                        }
                        if(!dic.ContainsKey(rdsn))
                        {
                            dic[rdsn] = 0;
                        }
                        dic[rdsn]+= p.GZ1_Hours * bl * p.YF_Percent;
                    }
                }
                if (rds2 != null && rds2.Length > 0)
                {
                    for (int r = 0; r < rds2.Length; r++)
                    {
                        string rdsn = rds2[r];
                        if (rdsn.Length == 0)
                            continue;
                        double bl = 1.0 / rds2.Length;
                        if (p.GZ2_RD_TotalWeight > 0)
                        {
                            bl = ws2[r].ToDouble() / p.GZ2_RD_TotalWeight;
                        }
                        if (!dic.ContainsKey(rdsn))
                        {
                            dic[rdsn] = 0;
                        }
                        dic[rdsn] += p.GZ2_Hours * bl * p.YF_Percent;
                    }
                }
            }
            // Each distinct SN becomes one {rdsn, hours} entry, and hours keep their fraction.
            foreach(var v in dic)
            {
                JObject obj = new JObject();
                obj.Add("rdsn", v.Key);
                obj.Add("hours", v.Value);
                j.Add(obj);
            }
            string str = JsonConvert.SerializeObject(j, new JsonSerializerSettings()
            {
                StringEscapeHandling = StringEscapeHandling.EscapeNonAscii
            });
            return str;
        }
        /// <summary>
        /// A month's days from a stored kq_json, with YF_Percent set on each. Days the JSON lacks
        /// are blank: no work type, no projects, no hours.
        /// </summary>
        internal static List<DeviceKQ_Item_Info> LoadDays(string kq_json, int daysOfMonth, double YF_Percent)
        {
            List<DeviceKQ_Item_Info> list = new List<DeviceKQ_Item_Info>();
            Dictionary<int, DeviceKQ_Item_Info> dic = new Dictionary<int, DeviceKQ_Item_Info>();
            // Parsing is skipped for an empty string, which stands for no stored days.
            var array = kq_json.Length == 0 ? new JArray() : JArray.Parse(kq_json);
            for (int j = 0; j < array.Count; j++)
            {
                var item = array[j];

                int day = item.GetValue("day", 0);
                string gz1 = item.GetValue("gz1", "");
                string gz2 = item.GetValue("gz2", "");
                // Entries are keyed by day number, so a repeated day keeps the last entry. A day
                // outside 1..daysOfMonth is never picked up by the fill loop below.
                dic[day] = new DeviceKQ_Item_Info()
                {
                    GZ1 = gz1,
                    GZ2 = gz2,
                    GZ1_RD = item.GetValue("gz1_rd", ""),
                    GZ2_RD = item.GetValue("gz2_rd", ""),
                    GZ1_Hours = item.GetValue("gz1_hours", 0),
                    GZ2_Hours = item.GetValue("gz2_hours", 0),
                    GZ1_RD_Weight = item.GetValue("gz1_rd_weight", ""),
                    GZ2_RD_Weight = item.GetValue("gz2_rd_weight", ""),
                    GZ1_RD_TotalWeight = item.GetValue("gz1_total_weight", 0.0),
                    GZ2_RD_TotalWeight = item.GetValue("gz2_total_weight", 0.0),
                    Day = day,
                    YF_Percent = YF_Percent
                };
            }
            //不存在的则补充
            for (int day = 0; day < daysOfMonth; day++)
            {
                if (dic.ContainsKey(day + 1))
                {
                    list.Add(dic[day + 1]);
                }
                else
                {
                    // Weight strings and total weights are not set on these blank days.
                    list.Add(new DeviceKQ_Item_Info()
                    {
                        GZ1 = "",
                        GZ2 = "",
                        GZ1_RD = "",
                        GZ2_RD = "",
                        GZ1_Hours = 0,
                        GZ2_Hours = 0,
                        Day = day + 1,
                        YF_Percent = YF_Percent
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// The month's kq_json, rd_json and totals as post arguments, shared by device and person
        /// attendance.
        /// </summary>
        internal static string GetKqArgs(List<DeviceKQ_Item_Info> list)
        {
            //统计数据
            //统计总工作天数 2道工序的工作天数
            int totaldays = 0;
            //统计总工作小时
            int totalhours = 0;
            // rd_days counts days with a project on either shift. rd_hours adds a shift's hours,
            // scaled by YF_Percent, only when that shift has projects.
            int rd_days = 0;
            double rd_hours = 0;
            for(int j=0;j<list.Count;j++)
            {
                var item = list[j];
                // A day counts as worked when either shift has hours. For example, GZ1 8 and GZ2 0
                // add 1 day and 8 hours.
                if (item.GZ1_Hours > 0 || item.GZ2_Hours > 0)
                    totaldays++;
                if (item.GZ1_Hours > 0 || item.GZ2_Hours > 0)
                    totalhours += item.GZ1_Hours + item.GZ2_Hours;
                if (item.GZ1_RD.Length > 0 || item.GZ2_RD.Length > 0)
                    rd_days++;
                if (item.GZ1_RD.Length > 0)
                {
                    rd_hours += item.GZ1_Hours * item.YF_Percent;
                }
                if (item.GZ2_RD.Length > 0)
                    rd_hours += item.GZ2_Hours * item.YF_Percent;
            }
            // The two JSON texts are escaped for the query string, while the numbers are appended
            // as they are. The result starts with '&' so it can follow the caller's own arguments.
            return "&kq_json=" + RyWeb.WebDecode.Escape( GetJson(list))
                + "&rd_json=" + RyWeb.WebDecode.Escape(GetRdJson(list))
                + "&work_days=" + totaldays+"&work_hours="+ totalhours
                + "&yf_days=" + rd_days + "&yf_hours=" + rd_hours;
        }

        /// <summary>
        /// Starts a run, or on a second click during a run, only sets isExit. The worker stops at
        /// its next check, and End then resets the button.
        /// </summary>
        private void BtnCreate_Click(object sender, EventArgs e)
        {
            if(isRunning)
            {
                BtnCreate.Text = "停止中";
                isExit = true;
                return;
            }
            isExit = false;
            isRunning= true;
            BtnCreate.Text = "停止";

            // Control values are read here on the UI thread and captured by the worker, which
            // touches controls only through InvokeIfOpen.
            int Year = DtTime.Value.Year;
            bool cover_db = ChkCoverDb.Checked;
            // Mode 0 fills days whose week index is 1–6, mode 1 fills days whose index is 1–5, and
            // mode 2 fills every day except the 1st. If no radio button is checked, the mode stays
            // 0.
            int set_mode = 0;
            if (Rb1to6.Checked)
                set_mode = 0;
            else if (Rb1to5.Checked)
                set_mode = 1;
            else if (Rb1day.Checked)
                set_mode = 2;
            Thread td = new Thread(() =>
            {
                var deviceResult = API.PostUser("api=DevicesView&model_type=getlist&getall=1");
                // If the device list cannot be fetched, the run ends before any month is
                // processed.
                if (!deviceResult.IsOK)
                {
                    InvokeIfOpen(new Action(() =>
                    {
                        MessageBox.Show("无法获取设备信息。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }));
                    End();
                    return;
                }
                var device_data = deviceResult.List;
                InvokeIfOpen(new Action(() =>
                {
                    // The bar has one step per device per month, for example 10 devices make 120
                    // steps.
                    progressBar1.Maximum = device_data.Rows.Count * 12;
                }));
                
                int index = 0;
                for (int m = 1; m <= 12; m++)
                {
                    if (isExit)
                        break;
                    // min and max bound month m as Int64 values. max is the first day of the next
                    // month, so stepping back one day gives the month's length, for example 29 for
                    // February in a leap year.
                    long min = new DateTime(Year, m, 1).ToInt64();
                    long max = new DateTime(Year, m, 1).AddMonths(1).ToInt64();

                    // Stored attendance and the ZJ list are fetched once per month and filtered
                    // per device below. If the ZJ fetch fails, zjdata stays null and a stored
                    // device gets YF_Percent 0.
                    string getUrl = "api=DeviceKqView&&model_type=getlist&getall=1&year=" + Year + "&month=" + m;
                    var kqResult = API.PostUser(getUrl);

                    getUrl = "api=DevicesZJ&&model_type=getlist&getall=1&year=" + Year + "&month=" + m;
                    var zjResult = API.PostUser(getUrl);
                    DataTable zjdata = null;
                    if (zjResult.IsOK)
                        zjdata = zjResult.List;

                    for (int n = 0; n < device_data.Rows.Count; n++)
                    {
                        if (isExit)
                            break;
                        // index grows before any skip, so the bar also advances for devices that
                        // are skipped.
                        index++;
                        InvokeIfOpen(new Action(() =>
                        {
                            progressBar1.Value = index;
                        }));
                        var r = device_data.Rows[n];
                        int deviceid = r["id"].ToInt();
                        long buytime = r["buytime"].ToInt64();
                        // When a device was bought after the first day of month m, that month's
                        // stored records for it are deleted and none are generated. A buytime of 0
                        // or less skips this check.
                        if (buytime > 0)
                        {
                            if (min < buytime)
                            {
                                //设备购买时间大于该月，不生成该月数据
                                API.PostUser("api=DeviceKqView&&model_type=delbydevice&DeviceId=" + deviceid + "&year=" + Year + "&month=" + m);
                                continue;
                            }
                        }
                        // id stays 0 when no stored record is used, which makes the save below an
                        // add (isadd=1) instead of an edit.
                        int id = 0;
                        if (kqResult.IsOK)
                        {
                            List<DeviceKQ_Item_Info> list = new List<DeviceKQ_Item_Info>();

                            int daysOfMonth = max.ToDateTime().AddDays(-1).Day;

                            var data = kqResult.List;
                            bool isadded = false;
                            if (data.Rows.Count > 0)
                            {
                                bool is_break = false;
                                for (int m2=0;m2<data.Rows.Count;m2++)
                                {
                                    var d = data.Rows[m2];
                                    if (d["DeviceId"].ToInt() != deviceid)
                                        continue;
                                
                                    double YF_Percent = 0;
                                    if(zjdata!=null&&zjdata.Rows.Count>0)
                                    {
                                       var zjd= zjdata.Select("DeviceId="+deviceid);
                                        if(zjd!=null&&zjd.Length>0)
                                        {
                                            // YF_Percent is the share left after SC_Percent; for
                                            // example, SC_Percent 30 gives (100 − 30) / 100 = 0.7.
                                            YF_Percent = (100- zjd[0]["SC_Percent"].ToDouble()) / 100;
                                        }
                                    }
                                    isadded =true;
                                    // Without overwrite, a device that already has a record for
                                    // the month is left as it is and skipped.
                                    if (!cover_db)
                                    {
                                        is_break = true;
                                        break;
                                    }
                                    id = d["id"].ToInt();
                                    list.AddRange(LoadDays(d["kq_json"].ToString(), daysOfMonth, YF_Percent));
                                }
                                if (is_break)
                                    continue;
                            }
                            // A device with no stored record for the month gets blank days with
                            // YF_Percent 1, so its project hours count in full.
                            if(!isadded)
                            {
                                //设备未启用，创建默认值
                                list.AddRange(LoadDays("", daysOfMonth, 1));
                            }
                            //生成数据
                            var rdResult = API.PostUser("api=RDView&model_type=getlist&name=&getall=1");
                            // Every day is rewritten. Days that match set_mode get the configured
                            // hours and the covering projects, and all other days are cleared, so
                            // an overwrite replaces the stored days entirely.
                            for (int j = 0; j < list.Count; j++)
                            {
                                if (isExit)
                                    break;
                                var item = list[j];
                                // The month's first day plus Day − 1 days gives the date used for
                                // both the week-index check and the project range check.
                                var d = min.ToDateTime().AddDays(item.Day - 1);
                                int week = RyDate.GetWeek_index(d);
                                if ((set_mode == 0 && week.IsInRange(1, 6))
                                    || (set_mode == 1 && week.IsInRange(1, 5))
                                    || (set_mode == 2 && item.Day != 1))
                                {
                                    string rdsn = "";
                                    string ws = "";
                                    double totalws = 0;
                                    if (rdResult.IsOK)
                                    {
                                        var rd_dt = rdResult.List;
                                        for (int k = 0; k < rd_dt.Rows.Count; k++)
                                        {
                                            var rd = rd_dt.Rows[k];
                                            DateTime starttime = rd["starttime"].ToInt64().ToDateTime();
                                            // endtime is moved one day later because the test
                                            // below is half-open, so a project that ends on this
                                            // date still covers it.
                                            DateTime endtime = rd["endtime"].ToInt64().ToDateTime().AddDays(1);
                                            if (d >= starttime && d < endtime)
                                            {
                                                // Projects collect as "SN;SN;" with matching "w;w;"
                                                // weights and a summed total. The SNs lose the
                                                // trailing ';' below but the weights keep it, and
                                                // splitting both still gives the same positions.
                                                rdsn += rd["SN"].ToString() + ";";
                                                ws += rd["weight"].ToString() + ";";
                                                totalws += rd["weight"].ToDouble();
                                            }
                                        }
                                    }
                                    // Both shifts get the same work type, projects and weights.
                                    // Their hours come from Public_Config.
                                    item.GZ1 = "普通上班";
                                    item.GZ2 = "普通上班";
                                    item.GZ1_RD = rdsn.Trim(';');
                                    item.GZ2_RD = rdsn.Trim(';');
                                    item.GZ1_Hours = Public_Config.GZ1_Hours;
                                    item.GZ2_Hours = Public_Config.GZ2_Hours;
                                    item.GZ1_RD_Weight = ws;
                                    item.GZ2_RD_Weight = ws;
                                    item.GZ1_RD_TotalWeight = totalws;
                                    item.GZ2_RD_TotalWeight = totalws;
                                }
                                else
                                {
                                    item.GZ1 = "";
                                    item.GZ2 = "";
                                    item.GZ1_RD = "";
                                    item.GZ2_RD = "";
                                    item.GZ1_Hours = 0;
                                    item.GZ2_Hours = 0;
                                    item.GZ1_RD_Weight = "";
                                    item.GZ2_RD_Weight = "";
                                    item.GZ1_RD_TotalWeight = 0;
                                    item.GZ2_RD_TotalWeight = 0;
                                }
                            }
                            // A stop during the day loop skips saving this device's partial month
                            // and leaves the device loop. The month loop then sees isExit and ends
                            // too.
                            if (isExit)
                                break;
                            //保存数据
                            getUrl = "api=DeviceKqView&model_type=edit&id=" + id + "&isadd=" + (id == 0 ? 1 : 0)+ "&DeviceId=" + deviceid+ "&year=" + Year + "&month=" + m
                                + GetKqArgs(list)
                                + "&Des=" + RyWeb.WebDecode.Escape("");

                            // The save's result is not checked, and the run moves on to the next
                            // device.
                            API.PostUser(getUrl);//考勤
                        }
                    }
                }
                End();
            });
            td.Start();
        }
        void End()
        {
            // Resets the button text on the UI thread and clears isRunning, so the next click
            // starts a fresh run.
            InvokeIfOpen(new Action(() =>
            {
                BtnCreate.Text = "生成";
            }));
            isRunning = false;
        }

        /// <summary>
        /// Runs on the UI thread through Invoke, or not at all once the form is closed, so a run
        /// that outlives the form ends without touching it.
        /// </summary>
        void InvokeIfOpen(Action action)
        {
            try
            {
                // Invoke blocks the worker until the UI thread has run the action. Exceptions are
                // swallowed only when the form is disposed, is being disposed or has no handle;
                // any other exception still reaches the worker.
                this.Invoke(action);
            }
            catch (Exception) when (IsDisposed || Disposing || !IsHandleCreated)
            {
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Closing the form stops a running generation.
            isExit = true;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Rb1to6 starts checked, so mode 0 is the default.
        /// </summary>
        private void InitializeComponent()
        {
            this.DtTime = new ryControls.DateTimePickerEX();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.Rb1to6 = new System.Windows.Forms.RadioButton();
            this.Rb1to5 = new System.Windows.Forms.RadioButton();
            this.Rb1day = new System.Windows.Forms.RadioButton();
            this.ChkCoverDb = new System.Windows.Forms.CheckBox();
            this.BtnCreate = new ryControls.ButtonEx();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            this.DtTime.CustomFormat = "yyyy年";
            this.DtTime.Font = new System.Drawing.Font("宋体", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DtTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtTime.Location = new System.Drawing.Point(51, 45);
            this.DtTime.Name = "DtTime";
            this.DtTime.ShowUpDown = true;
            this.DtTime.Size = new System.Drawing.Size(128, 23);
            this.DtTime.TabIndex = 89;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 90;
            this.label1.Text = "时间";
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(29, 12);
            this.label2.TabIndex = 92;
            this.label2.Text = "类型";
            this.Rb1to6.AutoSize = true;
            this.Rb1to6.Checked = true;
            this.Rb1to6.Location = new System.Drawing.Point(51, 80);
            this.Rb1to6.Name = "Rb1to6";
            this.Rb1to6.Size = new System.Drawing.Size(47, 16);
            this.Rb1to6.TabIndex = 93;
            this.Rb1to6.TabStop = true;
            this.Rb1to6.Text = "单休";
            this.Rb1to6.UseVisualStyleBackColor = true;
            this.Rb1to5.AutoSize = true;
            this.Rb1to5.Location = new System.Drawing.Point(51, 102);
            this.Rb1to5.Name = "Rb1to5";
            this.Rb1to5.Size = new System.Drawing.Size(47, 16);
            this.Rb1to5.TabIndex = 94;
            this.Rb1to5.TabStop = true;
            this.Rb1to5.Text = "双休";
            this.Rb1to5.UseVisualStyleBackColor = true;
            this.Rb1day.AutoSize = true;
            this.Rb1day.Location = new System.Drawing.Point(51, 124);
            this.Rb1day.Name = "Rb1day";
            this.Rb1day.Size = new System.Drawing.Size(65, 16);
            this.Rb1day.TabIndex = 95;
            this.Rb1day.TabStop = true;
            this.Rb1day.Text = "月休1天";
            this.Rb1day.UseVisualStyleBackColor = true;
            this.ChkCoverDb.AutoSize = true;
            this.ChkCoverDb.Location = new System.Drawing.Point(51, 146);
            this.ChkCoverDb.Name = "ChkCoverDb";
            this.ChkCoverDb.Size = new System.Drawing.Size(96, 16);
            this.ChkCoverDb.TabIndex = 96;
            this.ChkCoverDb.Text = "覆盖已有记录";
            this.ChkCoverDb.UseVisualStyleBackColor = true;
            this.BtnCreate.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnCreate.BaseColor = System.Drawing.Color.FromArgb(51, 76, 95);
            this.BtnCreate.Location = new System.Drawing.Point(318, 207);
            this.BtnCreate.Name = "BtnCreate";
            this.BtnCreate.Size = new System.Drawing.Size(65, 27);
            this.BtnCreate.TabIndex = 97;
            this.BtnCreate.Text = "开始生成";
            this.BtnCreate.UseVisualStyleBackColor = true;
            this.BtnCreate.Click += new System.EventHandler(this.BtnCreate_Click);
            this.progressBar1.Location = new System.Drawing.Point(18, 168);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(365, 23);
            this.progressBar1.TabIndex = 98;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(397, 249);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.BtnCreate);
            this.Controls.Add(this.ChkCoverDb);
            this.Controls.Add(this.Rb1day);
            this.Controls.Add(this.Rb1to5);
            this.Controls.Add(this.Rb1to6);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.DtTime);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "FrmAutoCreateDeviceKQ";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "自动生成设备考勤信息";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
