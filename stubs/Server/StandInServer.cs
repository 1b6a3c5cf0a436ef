// Stand-in for the company's cloud service (the user.aspx API), used for runs and tests.
// It is not the real service: it keeps one company, its users and the client's tables in a JSON
// data file and answers the calls the client makes, with the result codes of WebAPI.ResultVar.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using WebAPI;

namespace Server
{
    /// <summary>
    /// An HTTP server on http://127.0.0.1:{port}/ that answers form posts to /user.aspx.
    /// Every instance has its own data file and sessions, so several can run side by side.
    /// </summary>
    public class StandInServer : IDisposable
    {
        private const int PageSize = 20;
        private const string CookieName = "ZLSID";

        private static readonly string[] ListParams = { "api", "model_type", "getall", "page", "name", "starttime", "endtime" };
        private static readonly string[] EditParams = { "api", "model_type", "id", "isadd" };

        private readonly object sync = new object();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private HttpListener listener;
        private JObject data;

        public StandInServer(int port, string dataFile)
        {
            Port = port;
            DataFile = Path.GetFullPath(dataFile);
        }

        public int Port { get; }

        public string DataFile { get; }

        /// <summary>
        /// Creates the data file from seed.json when it is missing, loads it and starts listening.
        /// Requests are handled on background threads; this returns at once.
        /// </summary>
        public void Start()
        {
            lock (sync)
            {
                if (!File.Exists(DataFile))
                {
                    string dir = Path.GetDirectoryName(DataFile);
                    if (dir.Length > 0)
                    {
                        Directory.CreateDirectory(dir);
                    }
                    File.Copy(FindSeed(), DataFile);
                }
                data = JObject.Parse(File.ReadAllText(DataFile, Encoding.UTF8));
            }
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start(listener);
        }

        public void Dispose()
        {
            HttpListener l = listener;
            listener = null;
            if (l != null)
            {
                try
                {
                    l.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        private static string FindSeed()
        {
            string exeDir = Path.GetDirectoryName(typeof(StandInServer).Assembly.Location);
            string seed = Path.Combine(exeDir, "seed.json");
            if (!File.Exists(seed))
            {
                seed = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "seed.json");
            }
            return seed;
        }

        private void Serve(object state)
        {
            HttpListener l = (HttpListener)state;
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = l.GetContext();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            try
            {
                HttpListenerResponse response = context.Response;
                if (!string.Equals(context.Request.Url.AbsolutePath, "/user.aspx", StringComparison.OrdinalIgnoreCase))
                {
                    response.StatusCode = 404;
                    response.Close();
                    return;
                }
                string body;
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
                string newToken = null;
                JObject reply;
                try
                {
                    Form form = new Form(body);
                    lock (sync)
                    {
                        reply = Dispatch(form, context.Request.Headers["Cookie"], out newToken);
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex);
                    reply = Result(ResultVar.json_DbError, "服务器错误: " + ex.Message);
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply.ToString(Formatting.None));
                response.ContentType = "application/json; charset=utf-8";
                if (newToken != null)
                {
                    response.AppendHeader("Set-Cookie", CookieName + "=" + newToken + "; path=/");
                }
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
                response.Close();
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine(ex);
            }
        }

        private JObject Dispatch(Form form, string cookieHeader, out string newToken)
        {
            newToken = null;
            string api = form.Get("api") ?? "";
            if (Is(api, "Login"))
            {
                return Login(form, out newToken);
            }
            if (!HasSession(cookieHeader))
            {
                return Result(ResultVar.json_UnLogin, "未登录");
            }
            switch (api.ToLowerInvariant())
            {
                case "companyinfo":
                    return CompanyInfo();
                case "cltotalmoney":
                    return CLTotalMoney(form);
                case "personwage":
                    return PersonWage(form);
                case "getyfhour":
                    return GetYFHour(form);
                case "userdlist":
                    return UseRDList(form);
                case "getyfmoney":
                    return GetYFMoney(form);
                case "getkmconvertlist":
                    return GetKMConvertList(form);
                case "getkmconvert":
                    return GetRow(Table("KMConvert"), form.Get("id"));
                case "addkmconvert":
                    return SaveKMConvert(form, true);
                case "editkmconvert":
                    return SaveKMConvert(form, false);
                case "delkmconvert":
                    return DelRow(Table("KMConvert"), form.Get("id"));
            }
            string modelType = (form.Get("model_type") ?? "").ToLowerInvariant();
            if (modelType == "import")
            {
                return Import(api, form);
            }
            JObject table = Table(api);
            if (table == null)
            {
                return Result(ResultVar.json_APIUnFound, "接口不存在");
            }
            switch (modelType)
            {
                case "getlist":
                    return GetList(table, form);
                case "get":
                    return GetRow(table, form.Get("id"));
                case "del":
                    return DelRow(table, form.Get("id"));
                case "delbydevice":
                    return DelByDevice(table, form);
                case "edit":
                    return Edit(table, form);
            }
            return Result(ResultVar.json_APIUnFound, "接口不存在");
        }

        #region 登录

        private JObject Login(Form form, out string newToken)
        {
            newToken = null;
            JObject company = (JObject)data["company"];
            JObject user = data["users"].Children<JObject>().FirstOrDefault(u => Text(u["userid"]) == (form.Get("userid") ?? ""));
            if (user == null || Text(company["sn"]) != (form.Get("companysn") ?? "") || Text(user["companysn"]) != Text(company["sn"]))
            {
                return Result(ResultVar.json_UserUnFound, "用户不存在");
            }
            if (Text(user["pwd"]) != (form.Get("pwd") ?? ""))
            {
                return Result(ResultVar.json_ErrorPwd, "密码错误");
            }
            newToken = Guid.NewGuid().ToString("N");
            sessions.Add(newToken);
            JObject reply = Result(ResultVar.json_Success, ConstVar.Login_Success);
            reply["NickName"] = Text(user["NickName"]);
            reply["isAdmin"] = Text(user["isAdmin"]);
            reply["companyName"] = Text(company["name"]);
            reply["outtime"] = Text(user["outtime"]);
            return reply;
        }

        private bool HasSession(string cookieHeader)
        {
            if (string.IsNullOrEmpty(cookieHeader))
            {
                return false;
            }
            foreach (string part in cookieHeader.Split(';'))
            {
                string[] pair = part.Trim().Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim() == CookieName && sessions.Contains(pair[1].Trim()))
                {
                    return true;
                }
            }
            return false;
        }

        #endregion

        #region 通用数据表

        private JObject GetList(JObject table, Form form)
        {
            string name = form.Get("name") ?? "";
            string timeField = Text(table["timeField"]);
            long? start = ParseLong(form.Get("starttime"));
            long? end = ParseLong(form.Get("endtime"));
            List<KeyValuePair<string, string>> equals = form.Pairs
                .Where(p => !ListParams.Contains(p.Key, StringComparer.OrdinalIgnoreCase) && Column(table, p.Key) != null)
                .ToList();
            List<JObject> rows = new List<JObject>();
            foreach (JObject row in Rows(table))
            {
                if (name.Length > 0 && Value(row, "name").IndexOf(name, StringComparison.OrdinalIgnoreCase) < 0)
                {
                    continue;
                }
                if (timeField.Length > 0 && (start != null || end != null))
                {
                    long time = ParseLong(Value(row, timeField)) ?? 0;
                    if ((start != null && time < start) || (end != null && time >= end))
                    {
                        continue;
                    }
                }
                if (equals.All(p => Same(Value(row, p.Key), p.Value)))
                {
                    rows.Add(row);
                }
            }
            if (Same(form.Get("getall"), "1"))
            {
                JObject reply = Result(ResultVar.json_Success, "success");
                reply["datas"] = new JArray(rows.Select(r => Output(table, r)));
                return reply;
            }
            return Page(table, rows, form.Get("page"));
        }

        private JObject Page(JObject table, List<JObject> rows, string page)
        {
            int index = Math.Max(1, (int)(ParseLong(page) ?? 1));
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["Count"] = rows.Count;
            reply["PageSize"] = PageSize;
            reply["datas"] = new JArray(rows.Skip((index - 1) * PageSize).Take(PageSize).Select(r => Output(table, r)));
            return reply;
        }

        private JObject GetRow(JObject table, string id)
        {
            JObject row = FindRow(table, id);
            if (row == null)
            {
                return Result(ResultVar.json_DbUnFound, "记录不存在");
            }
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = new JArray(Output(table, row));
            return reply;
        }

        private JObject DelRow(JObject table, string id)
        {
            JObject row = FindRow(table, id);
            if (row == null)
            {
                return Result(ResultVar.json_DbUnFound, "记录不存在");
            }
            row.Remove();
            Save();
            return Result(ResultVar.json_Success, "删除成功");
        }

        private JObject DelByDevice(JObject table, Form form)
        {
            string[] keys = { "DeviceId", "year", "month" };
            List<JObject> rows = Rows(table)
                .Where(r => keys.All(k => Same(Value(r, k), form.Get(k) ?? "")))
                .ToList();
            foreach (JObject row in rows)
            {
                row.Remove();
            }
            Save();
            return Result(ResultVar.json_Success, "删除成功");
        }

        private JObject Edit(JObject table, Form form)
        {
            List<KeyValuePair<string, string>> values = form.Pairs
                .Where(p => !EditParams.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
                .Select(p => new KeyValuePair<string, string>(Column(table, p.Key) ?? p.Key, p.Value))
                .ToList();
            JObject row = null;
            string id = form.Get("id");
            if (Same(form.Get("isadd"), "0") && !string.IsNullOrEmpty(id))
            {
                row = FindRow(table, id);
                if (row == null)
                {
                    return Result(ResultVar.json_DbUnFound, "记录不存在");
                }
            }
            else
            {
                row = KeyedRow(table, table["keys"].Values<string>(), k => ValueOf(values, k));
            }
            foreach (KeyValuePair<string, string> v in values)
            {
                SetValue(row, v.Key, v.Value);
            }
            Save();
            JObject reply = Result(ResultVar.json_Success, "保存成功");
            reply["id"] = Value(row, "id");
            return reply;
        }

        #endregion

        #region 计算接口

        private JObject CompanyInfo()
        {
            JObject company = new JObject();
            foreach (JProperty p in ((JObject)data["company"]).Properties())
            {
                company[p.Name] = Text(p.Value);
            }
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = new JArray(company);
            return reply;
        }

        private JObject CLTotalMoney(Form form)
        {
            long? start = ParseLong(form.Get("starttime"));
            long? end = ParseLong(form.Get("endtime"));
            long total = 0;
            foreach (JObject row in Rows(Table("CLView")))
            {
                long time = ParseLong(Value(row, "UseTime")) ?? 0;
                if ((start == null || time >= start) && (end == null || time < end))
                {
                    total += ParseLong(Value(row, "TotalMoney")) ?? 0;
                }
            }
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = total;
            return reply;
        }

        private JObject PersonWage(Form form)
        {
            JObject table = Table("WageView");
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = new JArray(Rows(table)
                .Where(r => Same(Value(r, "year"), form.Get("year") ?? "") && Same(Value(r, "personid"), form.Get("personId") ?? ""))
                .Select(r => Output(table, r)));
            return reply;
        }

        private JObject GetYFHour(Form form)
        {
            string sn = form.Get("rd_sn") ?? "";
            decimal hours = RdHours(MonthRows("DeviceKqView", form.Get("year"), form.Get("month"))).Where(e => e.Key == sn).Sum(e => e.Value);
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = hours;
            return reply;
        }

        private JObject UseRDList(Form form)
        {
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = new JArray(RDList(form.Get("year"), form.Get("month")).Select(sn => new JObject { ["SN"] = sn }));
            return reply;
        }

        /// <summary>The SNs of the projects with device hours in that month, in order.</summary>
        private List<string> RDList(string year, string month)
        {
            return RdHours(MonthRows("DeviceKqView", year, month))
                .GroupBy(e => e.Key)
                .Where(g => g.Sum(e => e.Value) > 0)
                .Select(g => g.Key)
                .OrderBy(sn => sn, StringComparer.Ordinal)
                .ToList();
        }

        private JObject GetYFMoney(Form form)
        {
            string year = form.Get("year") ?? "";
            string month = form.Get("month") ?? "";
            List<JObject> wages = Rows(Table("WageView"))
                .Where(r => Same(Value(r, "year"), year) && Same(Value(r, "Month"), month))
                .ToList();
            SortedDictionary<string, decimal> money = new SortedDictionary<string, decimal>(StringComparer.Ordinal);
            foreach (JObject row in MonthRows("KqView", year, month))
            {
                decimal yfHours = ParseDecimal(Value(row, "yf_hours"));
                if (yfHours == 0)
                {
                    continue;
                }
                JObject wage = wages.FirstOrDefault(w => Same(Value(w, "personid"), Value(row, "personId")));
                decimal mwage = wage == null ? 0 : ParseDecimal(Value(wage, "mwage"));
                foreach (KeyValuePair<string, decimal> entry in RdHours(new[] { row }))
                {
                    money[entry.Key] = (money.TryGetValue(entry.Key, out decimal m) ? m : 0) + mwage / 100 * entry.Value / yfHours;
                }
            }
            JObject reply = Result(ResultVar.json_Success, "success");
            reply["datas"] = new JArray(money.Select(m => new JObject { ["sn"] = m.Key, ["money"] = Math.Round(m.Value, 2) }));
            return reply;
        }

        private JObject GetKMConvertList(Form form)
        {
            JObject table = Table("KMConvert");
            string name = form.Get("name") ?? "";
            List<JObject> rows = Rows(table)
                .Where(r => Value(r, "Name").IndexOf(name, StringComparison.OrdinalIgnoreCase) >= 0)
                .ToList();
            return Page(table, rows, form.Get("page"));
        }

        private JObject SaveKMConvert(Form form, bool isAdd)
        {
            JObject table = Table("KMConvert");
            JObject row;
            if (isAdd)
            {
                row = NewRow(table);
                SetValue(row, "AddTime", Seconds(DateTime.Now));
            }
            else
            {
                row = FindRow(table, form.Get("id"));
                if (row == null)
                {
                    return Result(ResultVar.json_DbUnFound, "记录不存在");
                }
            }
            foreach (string field in new[] { "Name", "TypeName", "DetailName" })
            {
                string value = form.Get(field);
                if (value != null || isAdd)
                {
                    SetValue(row, field, value ?? "");
                }
            }
            Save();
            JObject reply = Result(ResultVar.json_Success, "保存成功");
            reply["id"] = Value(row, "id");
            return reply;
        }

        /// <summary>The rows of a table whose year and month equal the given ones.</summary>
        private IEnumerable<JObject> MonthRows(string tableName, string year, string month)
        {
            return Rows(Table(tableName)).Where(r => Same(Value(r, "year"), year ?? "") && Same(Value(r, "month"), month ?? "")).ToList();
        }

        /// <summary>The (rdsn, hours) entries of the rows' rd_json; rows whose rd_json is not a JSON array are skipped.</summary>
        private static IEnumerable<KeyValuePair<string, decimal>> RdHours(IEnumerable<JObject> rows)
        {
            List<KeyValuePair<string, decimal>> list = new List<KeyValuePair<string, decimal>>();
            foreach (JObject row in rows)
            {
                JArray items;
                try
                {
                    items = JArray.Parse(Value(row, "rd_json"));
                }
                catch (JsonException)
                {
                    continue;
                }
                foreach (JObject item in items.OfType<JObject>())
                {
                    list.Add(new KeyValuePair<string, decimal>(Text(item["rdsn"]), ParseDecimal(Text(item["hours"]))));
                }
            }
            return list;
        }

        #endregion

        #region 导入

        /// <summary>
        /// One sheet row of an import layout, posted under the layout's column Ids as the sheet gives
        /// them (amounts in yuan, dates as text), turned into the rows the client reads.
        /// </summary>
        private JObject Import(string api, Form form)
        {
            Dictionary<string, string> given = form.Pairs
                .Where(p => !EditParams.Contains(p.Key, StringComparer.OrdinalIgnoreCase))
                .GroupBy(p => p.Key, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(g => g.Key, g => g.Last().Value, StringComparer.OrdinalIgnoreCase);
            string year = form.Get("year") ?? "";
            string name = form.Get("name") ?? "";
            switch (api.ToLowerInvariant())
            {
                case "clview":
                    if (!decimal.TryParse(form.Get("count"), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal count) || count <= 0)
                    {
                        return Result(ResultVar.json_InvalidStr, "资产数量必须大于0");
                    }
                    string useTime = Seconds(form.Get("getTime"));
                    if (useTime == "")
                    {
                        return Result(ResultVar.json_InvalidStr, "领用时间不是日期");
                    }
                    Put("CLView", new Dictionary<string, string>
                    {
                        ["name"] = name,
                        ["Unit"] = form.Get("unit"),
                        ["Count"] = Scaled(form.Get("count"), 10000),
                        ["UseTime"] = useTime,
                        ["TotalMoney"] = Scaled(form.Get("money"), 100),
                        ["OnlySC"] = form.Get("OnlySC"),
                        ["Des"] = form.Get("Des")
                    });
                    break;
                case "devicesview":
                    given["buytime"] = Seconds(form.Get("buytime"));
                    Put("DevicesView", given);
                    break;
                case "deviceuse":
                    Put("DeviceUse", given);
                    break;
                case "wageview":
                    JObject person = Rows(Table("PersonView")).FirstOrDefault(r => Value(r, "name") == name);
                    if (person == null)
                    {
                        return Result(ResultVar.json_DbUnFound, "找不到人员:" + name);
                    }
                    for (int m = 1; m <= 12; m++)
                    {
                        string[] amounts = { form.Get("mwage" + m), form.Get("mshebao" + m), form.Get("mgjj" + m) };
                        if (amounts.All(string.IsNullOrEmpty))
                        {
                            continue;
                        }
                        Put("WageView", new Dictionary<string, string>
                        {
                            ["personid"] = Value(person, "id"),
                            ["name"] = name,
                            ["year"] = year,
                            ["Month"] = m.ToString(),
                            ["mwage"] = Scaled(amounts[0], 100),
                            ["mshebao"] = Scaled(amounts[1], 100),
                            ["mgjj"] = Scaled(amounts[2], 100)
                        }, "personid", "year", "Month");
                    }
                    break;
                case "yearyuce":
                    JObject months = new JObject();
                    long total = 0;
                    for (int m = 1; m <= 12; m++)
                    {
                        long money = (long)Math.Round(ParseDecimal(form.Get("Month" + m)) * 100);
                        months["money_" + m] = money;
                        total += money;
                    }
                    Put("YearYuce", new Dictionary<string, string>
                    {
                        ["Year"] = year,
                        ["YuceMoney"] = Scaled(form.Get("YuceMoney"), 100),
                        ["TotalMoney"] = total.ToString(),
                        ["Json"] = months.ToString(Formatting.None),
                        ["Des"] = form.Get("Des")
                    }, "Year");
                    break;
                case "devicezj":
                    string model = form.Get("model") ?? "";
                    JObject device = Rows(Table("DevicesView")).FirstOrDefault(r => Value(r, "name") == name && Value(r, "model") == model);
                    if (device == null)
                    {
                        return Result(ResultVar.json_DbUnFound, "找不到设备:" + name + " " + model);
                    }
                    Dictionary<int, decimal> ratios = new Dictionary<int, decimal>();
                    for (int m = 1; m <= 12; m++)
                    {
                        string percent = form.Get("Month" + m);
                        if (string.IsNullOrEmpty(percent))
                        {
                            continue;
                        }
                        if (!decimal.TryParse(percent, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal ratio) || ratio < 0 || ratio > 100)
                        {
                            return Result(ResultVar.json_InvalidStr, m + "月研发比例必须在0到100之间");
                        }
                        ratios[m] = ratio;
                    }
                    foreach (KeyValuePair<int, decimal> ratio in ratios)
                    {
                        Put("DevicesZJ", new Dictionary<string, string>
                        {
                            ["DeviceId"] = Value(device, "id"),
                            ["year"] = year,
                            ["month"] = ratio.Key.ToString(),
                            ["SC_Percent"] = (100 - ratio.Value).ToString(CultureInfo.InvariantCulture)
                        }, "DeviceId", "year", "month");
                    }
                    break;
                case "monthaccount":
                    if (!DateTime.TryParse(form.Get("Time"), CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time))
                    {
                        return Result(ResultVar.json_InvalidStr, "凭证日期不是日期");
                    }
                    given.Remove("Time");
                    given["Money"] = Scaled(form.Get("Money"), 100);
                    given["UseTime"] = Seconds(time);
                    given["RD_list"] = string.Join(";", RDList(time.Year.ToString(), time.Month.ToString()));
                    Put("AccountBook", given);
                    break;
                default:
                    return Result(ResultVar.json_APIUnFound, "接口不存在");
            }
            Save();
            return Result(ResultVar.json_Success, "导入成功");
        }

        /// <summary>Writes the values into the table's row with the same key values, or into a new row.</summary>
        private void Put(string tableName, Dictionary<string, string> values, params string[] keys)
        {
            JObject table = Table(tableName);
            JObject row = KeyedRow(table, keys, k => values[k]);
            foreach (KeyValuePair<string, string> v in values)
            {
                SetValue(row, Column(table, v.Key) ?? v.Key, v.Value ?? "");
            }
        }

        /// <summary>A decimal text times the factor, rounded to a whole number (0 when empty).</summary>
        private static string Scaled(string value, int factor)
        {
            return ((long)Math.Round(ParseDecimal(value) * factor)).ToString();
        }

        /// <summary>A date text (yyyy-MM-dd or yyyy-MM-dd HH:mm:ss) as seconds since 1970-01-01 in local time ("" when it is not a date).</summary>
        private static string Seconds(string value)
        {
            return DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime time) ? Seconds(time) : "";
        }

        private static string Seconds(DateTime time)
        {
            return ((time.Ticks - new DateTime(1970, 1, 1).Ticks) / TimeSpan.TicksPerSecond).ToString();
        }

        #endregion

        #region 数据辅助

        private JObject Table(string name)
        {
            JProperty p = ((JObject)data["tables"]).Properties().FirstOrDefault(t => Is(t.Name, name));
            return p == null ? null : (JObject)p.Value;
        }

        private static IEnumerable<JObject> Rows(JObject table)
        {
            return table["rows"].Children<JObject>().OrderBy(r => ParseLong(Value(r, "id")) ?? 0).ToList();
        }

        private static JObject FindRow(JObject table, string id)
        {
            if (string.IsNullOrEmpty(id))
            {
                return null;
            }
            return Rows(table).FirstOrDefault(r => Same(Value(r, "id"), id));
        }

        /// <summary>The row whose key fields equal the given values, or a new row when there are no keys or no such row.</summary>
        private static JObject KeyedRow(JObject table, IEnumerable<string> keys, Func<string, string> valueOf)
        {
            List<string> list = keys.ToList();
            JObject row = null;
            if (list.Count > 0)
            {
                row = Rows(table).FirstOrDefault(r => list.All(k => Same(Value(r, k), valueOf(k))));
            }
            return row ?? NewRow(table);
        }

        private static JObject NewRow(JObject table)
        {
            long id = ParseLong(Text(table["nextId"])) ?? 1;
            table["nextId"] = id + 1;
            JObject row = new JObject { ["id"] = id.ToString() };
            ((JArray)table["rows"]).Add(row);
            return row;
        }

        /// <summary>The table's column of that name (any case), or null.</summary>
        private static string Column(JObject table, string name)
        {
            return table["columns"].Values<string>().FirstOrDefault(c => Is(c, name));
        }

        /// <summary>A row with every column of its table ("" when unset) and any other stored keys, all as strings.</summary>
        private static JObject Output(JObject table, JObject row)
        {
            JObject result = new JObject();
            foreach (string column in table["columns"].Values<string>())
            {
                result[column] = Value(row, column);
            }
            foreach (JProperty p in row.Properties())
            {
                if (Column(table, p.Name) == null)
                {
                    result[p.Name] = Text(p.Value);
                }
            }
            return result;
        }

        private static string Value(JObject row, string name)
        {
            return Text(row.GetValue(name, StringComparison.OrdinalIgnoreCase));
        }

        private static void SetValue(JObject row, string name, string value)
        {
            JProperty p = row.Properties().FirstOrDefault(x => Is(x.Name, name));
            if (p != null)
            {
                p.Value = value;
            }
            else
            {
                row[name] = value;
            }
        }

        private static string ValueOf(List<KeyValuePair<string, string>> values, string name)
        {
            return values.LastOrDefault(v => Is(v.Key, name)).Value ?? "";
        }

        private void Save()
        {
            File.WriteAllText(DataFile, data.ToString(Formatting.Indented), new UTF8Encoding(false));
        }

        private static JObject Result(int code, string msg)
        {
            return new JObject { [ConstVar.json_Result] = code, [ConstVar.json_ResultText] = msg };
        }

        private static string Text(JToken token)
        {
            if (token == null || token.Type == JTokenType.Null)
            {
                return "";
            }
            return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
        }

        private static bool Is(string a, string b)
        {
            return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Equal as strings, or both numbers of the same value.</summary>
        private static bool Same(string a, string b)
        {
            if (a == null || b == null)
            {
                return a == b;
            }
            if (a == b)
            {
                return true;
            }
            return decimal.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal x)
                && decimal.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal y)
                && x == y;
        }

        private static long? ParseLong(string s)
        {
            if (decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d))
            {
                return (long)d;
            }
            return null;
        }

        private static decimal ParseDecimal(string s)
        {
            return decimal.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal d) ? d : 0;
        }

        #endregion

        /// <summary>
        /// A form body split on '&' and '=', each part decoded (%XX and %uXXXX). Names match in any case.
        /// </summary>
        private class Form
        {
            public readonly List<KeyValuePair<string, string>> Pairs = new List<KeyValuePair<string, string>>();

            public Form(string body)
            {
                foreach (string part in body.Split('&'))
                {
                    if (part.Length == 0)
                    {
                        continue;
                    }
                    int eq = part.IndexOf('=');
                    string key = eq < 0 ? part : part.Substring(0, eq);
                    string value = eq < 0 ? "" : part.Substring(eq + 1);
                    Pairs.Add(new KeyValuePair<string, string>(HttpUtility.UrlDecode(key, Encoding.UTF8), HttpUtility.UrlDecode(value, Encoding.UTF8)));
                }
            }

            /// <summary>The value of the last parameter of that name, or null.</summary>
            public string Get(string name)
            {
                return Pairs.LastOrDefault(p => Is(p.Key, name)).Value;
            }
        }
    }
}
