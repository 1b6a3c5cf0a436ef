/*
 * Checks the small rules one by one: how Json parses and falls back to defaults, the texts and
 * hours of an attendance day, the forecast share, the HTML cell builders, the amount written in
 * Chinese capitals, and the span overlap test. Each test builds its inputs inline and checks the
 * returned values. The one exception is YuceMoneyIsTheMonthsShareOfTheForecast, which sets static
 * totals on MonthYuce_Info and leaves TotalMoney at 0 when it ends.
 */
using System;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Xunit;
using ZenriLia;
using ZenriLia.Config;
using ZenriLia.DbOp;

namespace ZenriLia.Tests
{
    /// <summary>
    /// The rules the jobs rest on: Json, the attendance day texts, the forecast share, RyHtml's
    /// spans, the amount in capitals and the overlap test.
    /// </summary>
    public class CoreRulesTests
    {
        [Fact]
        public void JsonRewritesScriptValuesOnLoadAndKeepsTheRawText()
        {
            // The raw text holds script values (+new Date, !true) that are not valid JSON. Html
            // keeps the text unchanged, while the parsed values are rewritten: t reads as empty
            // text and f as false, even though true is passed as its default.
            string raw = "{\"t\":+new Date,\"f\":!true,\"n\":1}";
            var json = new Json(raw);
            Assert.Equal(raw, json.Html);
            Assert.Equal("", json.GetJsonValue("t"));
            Assert.False(json.GetJsonValue("f", true));
            Assert.Equal(1, json.GetJsonValue("n", 0));
            // A root that is not an object, no JSON at all, or no value, loads as an empty object.
            Assert.Equal("{}", new Json("[1,2]").Text.Replace(" ", ""));
            Assert.Equal(5, new Json("not json").GetJsonValue("n", 5));
            Assert.Equal(5, new Json(" ").GetJsonValue("n", 5));
            Assert.Equal(5, new Json("null").GetJsonValue("n", 5));
        }

        [Fact]
        public void JsonDefaultsCoverMissingAndUnparsableFields()
        {
            // s holds text, so reading it as an int or a double returns the default. d also holds
            // text, but numeric text ("12.5") parses to the decimal 12.5.
            var json = new Json("{\"s\":\"abc\",\"d\":\"12.5\",\"o\":\"x\"}");
            Assert.Equal(7, json.GetJsonValue("s", 7));
            Assert.Equal(8L, json.GetJsonValue("missing", 8L));
            Assert.Equal(12.5m, json.GetJsonValue("d", 0m));
            Assert.Equal(2.5d, json.GetJsonValue("s", 2.5d));
            Assert.Equal("def", json.GetJsonValue("missing", "def"));
            JObject obj = new JObject();
            // Assert.Same shows that the default object itself is handed back when o is not an
            // object.
            Assert.Same(obj, json.GetJsonValue("o", obj));
        }

        /// <summary>
        /// Only "1" and "true", in any case, read as true. The default passed is !expected, so a
        /// fall back to the default would fail every row.
        /// </summary>
        [Theory]
        [InlineData("1", true)]
        [InlineData("TRUE", true)]
        [InlineData("yes", false)]
        public void JsonBoolReaderAcceptsOnlyOneAndTrue(string value, bool expected)
        {
            var json = new Json("{\"b\":\"" + value + "\"}");
            Assert.Equal(expected, json.GetJsonValue("b", !expected));
        }

        [Fact]
        public void SetJsonValueKeepsNumbersAsNumbers()
        {
            var json = new Json();
            json.SetJsonValue("m", 1.5m);
            // The token type shows the decimal is stored as a JSON number. The second call
            // overwrites the existing key and keeps it a number, and reading it with no default
            // gives the text "2.5".
            Assert.Equal(JTokenType.Float, json.jo["m"].Type);
            json.SetJsonValue("m", 2.5m);
            Assert.Equal(JTokenType.Float, json.jo["m"].Type);
            Assert.Equal("2.5", json.GetJsonValue("m"));
            json.SetJsonValue("b", true);
            json.SetJsonValue("b", false);
            Assert.False(json.GetJsonValue("b", true));
        }

        [Fact]
        public void GetJsonValueByTableReadsRowsAndNeverReturnsNull()
        {
            // "bad" is a string rather than an array and "missing" is absent. Both give a table
            // with no rows, so callers can read Rows without a null check.
            var json = new Json("{\"datas\":[{\"id\":\"1\",\"name\":\"A\"},{\"id\":\"2\",\"name\":\"B\"}],\"bad\":\"x\"}");
            var table = json.GetJsonValueByTable("datas");
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("B", table.Rows[1]["name"]);
            Assert.Equal(0, json.GetJsonValueByTable("bad").Rows.Count);
            Assert.Equal(0, json.GetJsonValueByTable("missing").Rows.Count);
        }

        [Fact]
        public void KqItemTextsPreferTheProjectsAndHoursComeFromTheSettings()
        {
            // GZ1_RD is set, so GZ1_Text shows that code instead of the work type. GZ2 has no
            // project, so GZ2_Text falls back to GZ2.
            var day = new KQ_Item_Info() { GZ1 = "普通上班", GZ2 = "普通上班", GZ1_RD = "RD01" };
            Assert.Equal("RD01", day.GZ1_Text);
            Assert.Equal("普通上班", day.GZ2_Text);
            Assert.Equal(Public_Config.GZ1_Hours + Public_Config.GZ2_Hours, day.GZ1_Hours + day.GZ2_Hours);
            Assert.Equal(8, day.GZ1_Hours + day.GZ2_Hours);
        }

        [Fact]
        public void YuceMoneyIsTheMonthsShareOfTheForecast()
        {
            // YuceMoney scales Money by YuceTotalMoney / TotalMoney: 100 × 1200 / 1000 = 120. With
            // TotalMoney 0 the share is 0 and no division takes place.
            MonthYuce_Info.YuceTotalMoney = 1200;
            MonthYuce_Info.TotalMoney = 1000;
            Assert.Equal(120m, new MonthYuce_Info() { Money = 100 }.YuceMoney);
            MonthYuce_Info.TotalMoney = 0;
            Assert.Equal(0m, new MonthYuce_Info() { Money = 100 }.YuceMoney);
        }

        [Fact]
        public void RyHtmlWritesSpansWidthsColoursAndEncodedText()
        {
            // An empty first argument writes no width. The text is HTML-encoded, so "<" becomes
            // "&lt;".
            string td = RyHtml.GetTableTdByRowCol("", "a<b", 2, 3);
            Assert.Contains("rowspan=\"2\"", td);
            Assert.Contains("colspan=\"3\"", td);
            Assert.Contains(">a&lt;b</td>", td);
            Assert.DoesNotContain("width", td);
            // A row span of 1 writes no rowspan attribute. Width 70 becomes width:70px, and
            // Color.White, the last argument, appears as the background colour.
            string coloured = RyHtml.GetTableTdByRow(70, "x", 1, Color.Black, Color.White);
            Assert.DoesNotContain("rowspan", coloured);
            Assert.Contains("width:70px", coloured);
            Assert.Contains("background-color:White", coloured);
            string head = RyHtml.GetTableHead("标题", 6, "610px");
            Assert.Contains("width:610px", head);
            Assert.Contains("<th colspan=\"6\">标题</th>", head);
        }

        /// <summary>
        /// Zero runs inside a number are written as a single 零 (100.05, 100010005). Whole amounts
        /// end with 整. Amounts under one yuan have no 元 part (0.5), and 0 gives 零元整.
        /// </summary>
        [Theory]
        [InlineData("1234.56", "壹仟贰佰叁拾肆元伍角陆分")]
        [InlineData("1000", "壹仟元整")]
        [InlineData("100.05", "壹佰元零伍分")]
        [InlineData("0.5", "伍角")]
        [InlineData("100010005", "壹亿零壹万零伍元整")]
        [InlineData("10001000", "壹仟万零壹仟元整")]
        [InlineData("0", "零元整")]
        public void CmycurDWritesChineseCapitals(string money, string expected)
        {
            // The money text is parsed with the invariant culture, so "." is the decimal point
            // whatever the machine's locale.
            Assert.Equal(expected, API.CmycurD(decimal.Parse(money, System.Globalization.CultureInfo.InvariantCulture)));
        }

        [Fact]
        public void IsInTellsWhetherTwoSpansOverlap()
        {
            var monthStart = new DateTime(2024, 3, 1);
            var monthEnd = new DateTime(2024, 4, 1);
            // The first span overlaps only the month's first day, the second covers the whole
            // month; both count as overlaps.
            Assert.True(API.IsIn(monthStart, monthEnd, new DateTime(2024, 2, 10), new DateTime(2024, 3, 2)));
            Assert.True(API.IsIn(monthStart, monthEnd, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)));
            // Spans that only touch the month's edges do not overlap it.
            Assert.False(API.IsIn(monthStart, monthEnd, new DateTime(2024, 2, 1), monthStart));
            Assert.False(API.IsIn(monthStart, monthEnd, monthEnd, new DateTime(2024, 5, 1)));
        }
    }
}
