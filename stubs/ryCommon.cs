// Stand-in for the ryCommon library (the maker's common helpers): value conversions, date helpers,
// INI files, file paths and the few window calls the client makes. Only the members the client
// calls are here, each doing its work in the plainest way.
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ryCommon
{
    /// <summary>
    /// Conversions that never throw: input that cannot be read gives 0 or the given default.
    /// Times are whole seconds since 1970-01-01 00:00 in local time.
    /// </summary>
    public static class VarExtension
    {
        private static readonly DateTime Epoch = new DateTime(1970, 1, 1);

        private static bool TryDecimal(object v, out decimal d)
        {
            d = 0;
            if (v == null || v is DBNull)
            {
                return false;
            }
            if (v is IConvertible && !(v is string))
            {
                try
                {
                    d = Convert.ToDecimal(v, CultureInfo.InvariantCulture);
                    return true;
                }
                catch
                {
                    return false;
                }
            }
            return decimal.TryParse(v.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
        }

        public static int ToInt(this object v)
        {
            return v.ToInt(0);
        }

        public static int ToInt(this object v, int def)
        {
            if (TryDecimal(v, out decimal d) && d >= int.MinValue && d <= int.MaxValue)
            {
                return (int)decimal.Truncate(d);
            }
            return def;
        }

        public static long ToInt64(this object v)
        {
            return v.ToInt64(0L);
        }

        public static long ToInt64(this object v, long def)
        {
            if (TryDecimal(v, out decimal d) && d >= long.MinValue && d <= long.MaxValue)
            {
                return (long)decimal.Truncate(d);
            }
            return def;
        }

        public static long ToInt64(this DateTime v)
        {
            return (v.Ticks - Epoch.Ticks) / TimeSpan.TicksPerSecond;
        }

        public static DateTime ToDateTime(this long v)
        {
            return Epoch.AddTicks(v * TimeSpan.TicksPerSecond);
        }

        public static decimal ToDecimal(this object v)
        {
            return v.ToDecimal(0m);
        }

        public static decimal ToDecimal(this object v, decimal def)
        {
            return TryDecimal(v, out decimal d) ? d : def;
        }

        public static double ToDouble(this object v)
        {
            return v.ToDouble(0d);
        }

        public static double ToDouble(this object v, double def)
        {
            if (v == null || v is DBNull)
            {
                return def;
            }
            return double.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture).Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : def;
        }

        public static string ToNString(this decimal v, string format)
        {
            return v.ToString(format, CultureInfo.InvariantCulture);
        }

        public static string ToNString(this double v, string format)
        {
            return v.ToString(format, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// 日期加星期,如 2023-06-05 星期一
        /// </summary>
        public static string ToDateWeekStr(this DateTime v)
        {
            string[] weeks = { "星期日", "星期一", "星期二", "星期三", "星期四", "星期五", "星期六" };
            return v.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + " " + weeks[(int)v.DayOfWeek];
        }

        /// <summary>
        /// IndexOf without regard to case; -1 when not found.
        /// </summary>
        public static int IndexOfEx(this string s, string find)
        {
            if (s == null || find == null)
            {
                return -1;
            }
            return s.IndexOf(find, StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsInRange(this int v, int min, int max)
        {
            return v >= min && v <= max;
        }

        /// <summary>
        /// The text between the first start marker and the next end marker, "" if either is missing.
        /// </summary>
        public static string GetStr(this string s, string start, string end)
        {
            if (s == null)
            {
                return "";
            }
            int i = s.IndexOf(start, StringComparison.Ordinal);
            if (i < 0)
            {
                return "";
            }
            i += start.Length;
            int j = s.IndexOf(end, i, StringComparison.Ordinal);
            if (j < 0)
            {
                return "";
            }
            return s.Substring(i, j - i);
        }

        /// <summary>
        /// The named field of a JSON object converted to the default's type; the default when the
        /// field is missing or cannot be converted.
        /// </summary>
        public static T GetValue<T>(this JToken t, string name, T def)
        {
            try
            {
                JToken v = t[name];
                if (v == null || v.Type == JTokenType.Null)
                {
                    return def;
                }
                return v.ToObject<T>();
            }
            catch
            {
                return def;
            }
        }
    }

    public static class RyDate
    {
        public static DateTime GetMonthStart(this DateTime dt)
        {
            return new DateTime(dt.Year, dt.Month, 1);
        }

        /// <summary>
        /// 星期序号:星期一为1,星期日为7
        /// </summary>
        public static int GetWeek_index(DateTime d)
        {
            return d.DayOfWeek == DayOfWeek.Sunday ? 7 : (int)d.DayOfWeek;
        }
    }

    /// <summary>
    /// Reads and writes an INI file ([section] and key=value lines, UTF-8).
    /// </summary>
    public class Ini
    {
        private readonly string path;

        public Ini(string path)
        {
            this.path = path;
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? new List<string>(File.ReadAllLines(path, Encoding.UTF8)) : new List<string>();
        }

        /// <summary>
        /// Index of the key's line in the section, and the index to insert at when it is missing
        /// (-1 when the section itself is missing).
        /// </summary>
        private static int Find(List<string> lines, string section, string key, out int insertAt)
        {
            insertAt = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        insertAt = i + 1;
                    }
                    continue;
                }
                if (!inSection)
                {
                    continue;
                }
                if (line.Length > 0)
                {
                    insertAt = i + 1;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return i;
                }
            }
            return -1;
        }

        public string ReadIni(string section, string key, string def)
        {
            var lines = ReadLines();
            int i = Find(lines, section, key, out _);
            if (i < 0)
            {
                return def;
            }
            string line = lines[i];
            return line.Substring(line.IndexOf('=') + 1).Trim();
        }

        public int ReadIni(string section, string key, int def)
        {
            return ReadIni(section, key, "").ToInt(def);
        }

        public void WriteIni(string section, string key, string value)
        {
            var lines = ReadLines();
            int i = Find(lines, section, key, out int insertAt);
            if (i >= 0)
            {
                lines[i] = key + "=" + value;
            }
            else if (insertAt >= 0)
            {
                lines.Insert(insertAt, key + "=" + value);
            }
            else
            {
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            string dir = Path.GetDirectoryName(path);
            if (dir.Length > 0)
            {
                Directory.CreateDirectory(dir);
            }
            File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
        }

        public void DelKey(string section, string key)
        {
            var lines = ReadLines();
            int i = Find(lines, section, key, out _);
            if (i >= 0)
            {
                lines.RemoveAt(i);
                File.WriteAllLines(path, lines.ToArray(), new UTF8Encoding(false));
            }
        }
    }

    public static class RyFiles
    {
        /// <summary>
        /// A relative path is taken from the program's folder.
        /// </summary>
        public static string GetRealPath(string path)
        {
            if (Path.IsPathRooted(path))
            {
                return path;
            }
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path);
        }

        public static string ReadAllText(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path, Encoding.UTF8) : "";
        }
    }

    /// <summary>
    /// Window calls, done through the program's own forms.
    /// </summary>
    public static class RyForm
    {
        public static IntPtr GetActiveWindow()
        {
            Form f = Form.ActiveForm;
            return f == null ? IntPtr.Zero : f.Handle;
        }

        public static void BringToTop(IntPtr hwnd)
        {
            (Control.FromHandle(hwnd) as Form)?.BringToFront();
        }

        public static void SetActiveWindow(IntPtr hwnd)
        {
            (Control.FromHandle(hwnd) as Form)?.Activate();
        }
    }

    public static class Win32
    {
        /// <summary>
        /// Messages to another process's window cannot be sent on this host: nothing is sent and 0
        /// is returned.
        /// </summary>
        public static int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam)
        {
            return 0;
        }
    }
}
