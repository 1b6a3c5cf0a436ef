/*
 * Static helpers for the server API. PostUser sends form arguments to user.aspx with the current
 * login cookie, and PostResult wraps the reply. PostResult cuts out the outermost JSON object and
 * exposes the result code, its text, the "datas" table and typed field reads. Person lookups go
 * through a static cache keyed by id and guarded by locking on the dictionary itself. GetPerson
 * fills that cache one entry at a time, GetAllPersons fills it in bulk, and SetPerson refreshes
 * one entry. There are also helpers for Chinese uppercase money amounts, time-range overlap and a
 * person's department for a given year.
 */
using FennoNo;
using ryCommon;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using WebAPI;
using ZenriLia.Config;
using ZenriLia.DbOp;

namespace ZenriLia
{
    /// <summary>
    /// 服务端接口调用
    /// </summary>
    public static class API
    {
        /// <summary>
        /// 人员缓存,按人员ID
        /// </summary>
        private static readonly Dictionary<int, PersonInfo> PersonCache = new Dictionary<int, PersonInfo>();

        /// <summary>
        /// 以当前登陆的会话调用 user.aspx
        /// </summary>
        public static PostResult PostUser(string args)
        {
            // The shared ry_api client gets the cookie again before every post, so each call uses
            // the session current at call time.
            Public_Config.ry_api.Cookie = Public_Config.Cookie;
            var result = Public_Config.ry_api.Post($"{Public_Config.Api_Url}user.aspx", args);
            return new PostResult(result.Html);
        }

        /// <summary>
        /// 获取指定ID的记录
        /// </summary>
        public static PostResult GetInfo(string apiName, int id)
        {
            return PostUser("api=" + apiName + "&model_type=get&id=" + id);
        }

        /// <summary>
        /// 显示错误信息及错误代码
        /// </summary>
        public static void ErrorJson(PostResult r)
        {
            Msg.ShowMsg(r.ResultText, "错误代码:" + r.Result, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        /// <summary>
        /// 返回内容中的JSON对象,没有时返回空字符串
        /// </summary>
        public static string GetJson(string html)
        {
            if (html == null)
            {
                return "";
            }
            // Takes everything from the first '{' to the last '}', dropping surrounding non-JSON
            // text. For example, "xx{"a":1}yy" gives {"a":1}. Without braces, or when '}' comes
            // only before '{', the result is "".
            int start = html.IndexOf('{');
            int end = html.LastIndexOf('}');
            if (start < 0 || end < start)
            {
                return "";
            }
            return html.Substring(start, end - start + 1);
        }

        /// <summary>
        /// 两个时间段是否有重叠
        /// </summary>
        public static bool IsIn(DateTime rangeStart, DateTime rangeEnd, DateTime itemStart, DateTime itemEnd)
        {
            // The comparisons are strict, so ranges that only touch do not overlap: 9–10 against
            // 10–11 gives false.
            return itemStart < rangeEnd && itemEnd > rangeStart;
        }

        /// <summary>
        /// 研发项目编号与名称对照
        /// </summary>
        public static Dictionary<string, string> GetRDList()
        {
            var list = new Dictionary<string, string>();
            var result = PostUser("api=RDView&model_type=getlist&getall=1");
            if (result.IsOK)
            {
                foreach (DataRow row in result.List.Rows)
                {
                    // If an SN repeats, the later row overwrites the earlier one. A failed request
                    // returns an empty dictionary.
                    list[row["SN"].ToString()] = row["Name"].ToString();
                }
            }
            return list;
        }

        /// <summary>
        /// 金额转为中文大写,如 1234.56 为 壹仟贰佰叁拾肆元伍角陆分
        /// </summary>
        public static string CmycurD(decimal money)
        {
            const string digits = "零壹贰叁肆伍陆柒捌玖";
            string[] units = { "", "拾", "佰", "仟" };
            string[] groupUnits = { "", "万", "亿", "万" };
            string sign = money < 0 ? "负" : "";
            // Works in whole fen, rounding half away from zero, so 1.005 becomes 101 fen.
            long fen = (long)Math.Round(Math.Abs(money) * 100, MidpointRounding.AwayFromZero);
            // For 1234.56: fen = 123456, yuan = "1234", jiao = 5, f = 6.
            string yuan = (fen / 100).ToString();
            int jiao = (int)(fen / 10 % 10);
            int f = (int)(fen % 10);

            string text = "";
            bool zeroPending = false;
            bool groupUsed = false;
            for (int i = 0; i < yuan.Length; i++)
            {
                int d = yuan[i] - '0';
                int pos = yuan.Length - 1 - i;
                if (d == 0)
                {
                    // A run of zeros becomes one pending 零, written only before the next nonzero
                    // digit. Trailing zeros write nothing, so 1005 gives 壹仟零伍 and 1000 gives 壹仟.
                    zeroPending = text.Length > 0;
                }
                else
                {
                    if (zeroPending)
                    {
                        text += "零";
                        zeroPending = false;
                    }
                    text += digits[d] + units[pos % 4];
                    groupUsed = true;
                }
                // 每四位一节,节内有数字时加上万、亿
                if (pos % 4 == 0 && pos > 0)
                {
                    if (groupUsed)
                    {
                        text += groupUnits[pos / 4 % 4];
                    }
                    groupUsed = false;
                }
            }
            if (text.Length > 0)
            {
                text += "元";
            }
            // With no jiao or fen the text ends in 整, and an amount of zero gives 零元整.
            if (jiao == 0 && f == 0)
            {
                return sign + (text.Length == 0 ? "零元" : text) + "整";
            }
            if (jiao > 0)
            {
                text += digits[jiao] + "角";
            }
            else if (text.Length > 0)
            {
                text += "零";
            }
            if (f > 0)
            {
                text += digits[f] + "分";
            }
            return sign + text;
        }

        /// <summary>
        /// 从服务端重新读取人员,更新缓存
        /// </summary>
        public static void SetPerson(int personId)
        {
            // Removes the entry and then fetches again. The lock is not held during the server
            // call, so concurrent callers may both fetch, and the last CachePerson wins.
            lock (PersonCache)
            {
                PersonCache.Remove(personId);
            }
            GetPerson(personId);
        }

        /// <summary>
        /// 获取人员信息,不存在的人员 Name 为 null
        /// </summary>
        public static PersonInfo GetPerson(int personId)
        {
            lock (PersonCache)
            {
                // The lock covers only the lookup. On a miss, the server request runs unlocked.
                if (PersonCache.ContainsKey(personId))
                {
                    return PersonCache[personId];
                }
            }
            var result = GetInfo("PersonView", personId);
            if (result.IsOK && result.List.Rows.Count > 0)
            {
                return CachePerson(result.List.Rows[0]);
            }
            // When the person is not found or the request fails, a PersonInfo with only Id and a
            // null Name is returned. It is not cached, so the next call asks the server again.
            return new PersonInfo() { Id = personId };
        }

        /// <summary>
        /// 读取全部人员到缓存
        /// </summary>
        public static void GetAllPersons()
        {
            var result = PostUser("api=PersonView&model_type=getlist&getall=1");
            if (!result.IsOK)
            {
                // On failure the existing cache is kept untouched.
                return;
            }
            lock (PersonCache)
            {
                // Between Clear and the refill below, other threads can miss and fetch people one
                // at a time.
                PersonCache.Clear();
            }
            foreach (DataRow row in result.List.Rows)
            {
                CachePerson(row);
            }
        }

        /// <summary>
        /// PersonView 的一行转为人员信息
        /// </summary>
        public static PersonInfo ToPerson(DataRow row)
        {
            return new PersonInfo()
            {
                Id = row["id"].ToInt(),
                Name = row["name"].ToString(),
                IDCard = row["IDCard"].ToString(),
                Position = row["position"].ToString()
            };
        }

        private static PersonInfo CachePerson(DataRow row)
        {
            var person = ToPerson(row);
            lock (PersonCache)
            {
                // The key is the id parsed from the row, so a repeated id overwrites the earlier
                // entry.
                PersonCache[person.Id] = person;
            }
            return person;
        }

        /// <summary>
        /// 人员ID列表(如 ";3;7;")转为姓名列表(如 "A;B")
        /// </summary>
        public static string GetPersonNameList(string idList)
        {
            var names = new List<string>();
            // Empty entries are dropped, so ";3;7;" yields "3" and "7", and null input gives "".
            // Ids whose person has no Name are left out of the result.
            foreach (string id in (idList ?? "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string name = GetPerson(id.ToInt()).Name;
                if (name != null)
                {
                    names.Add(name);
                }
            }
            return string.Join(";", names);
        }

        /// <summary>
        /// 人员在指定年份的部门:didJson 中的 "y_年份",没有时为 did
        /// </summary>
        public static int GetDid(DataRow personRow, int year)
        {
            // Reads the key "y_" plus the year from the didJson column. A missing or non-positive
            // value falls back to the did column.
            int did = new Json(personRow["didJson"].ToString()).GetJsonValue("y_" + year, -1);
            if (did <= 0)
            {
                did = personRow["did"].ToInt();
            }
            return did;
        }

        public static string GetDidName(DataRow personRow, int year)
        {
            return DidAPI.GetName(GetDid(personRow, year));
        }
    }

    /// <summary>
    /// 接口返回结果
    /// </summary>
    public class PostResult
    {
        /// <summary>
        /// PostResult holds the parsed reply. List is an expression-bodied property, so the datas
        /// table is parsed again on every access.
        /// </summary>
        private readonly Json json;

        public PostResult(string html)
        {
            string text = API.GetJson(html);
            json = new Json(text);
            // When no JSON object is found, Result is -100000 and ResultText carries the raw
            // response. A reply without the result field also defaults to -100000.
            if (text.Length == 0)
            {
                Result = -100000;
                ResultText = "服务器异常,请联系管理员=>" + html;
            }
            else
            {
                Result = json.GetJsonValue(ConstVar.json_Result, -100000);
                ResultText = json.GetJsonValue(ConstVar.json_ResultText);
            }
        }

        public int Result { get; }

        public string ResultText { get; }

        public bool IsOK => Result == ResultVar.json_Success;

        /// <summary>
        /// datas 字段的数据表
        /// </summary>
        public DataTable List => json.GetJsonValueByTable("datas");

        /// <summary>
        /// Each overload returns the named JSON field, or def when it cannot be read.
        /// </summary>
        public int Get(string name, int def)
        {
            return json.GetJsonValue(name, def);
        }

        public long Get(string name, long def)
        {
            return json.GetJsonValue(name, def);
        }

        public string Get(string name, string def)
        {
            return json.GetJsonValue(name, def);
        }
    }
}
