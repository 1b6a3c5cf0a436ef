/*
 * Wraps a Newtonsoft JObject so fields can be read by name with typed defaults and written with
 * add-or-replace semantics. Text given to the string constructor goes through LoadJson, which
 * patches a few script-style tokens and falls back to an empty object on any failure. The Text
 * setter parses as-is and lets errors surface. Getters return the default when a key is absent,
 * while setters overwrite an existing key or call Add, which ignores failures. Booleans are
 * written as 1 or 0 by Add and SetJsonValue, and the bool getter reads 1 and true alike.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ryCommon;
using System;
using System.Data;

public class Json
{
    /// <summary>
    /// Public and shared by every member; whatever the caller assigns here is what all getters and
    /// setters work on.
    /// </summary>
    public JObject jo;
    /// <summary>
    /// Holds the patched text from LoadJson, or the raw value given to the Text setter.
    /// </summary>
    private string jsonText = "";

    /// <summary>
    /// Keeps the input exactly as passed to the string constructor, before any patching and
    /// including null; the Text setter leaves it unchanged.
    /// </summary>
    public string Html { get; private set; } = "";

    public Json()
    {
        this.jo = new JObject();
    }

    public Json(JObject jo)
    {
        // Wraps the given object by reference, so edits through this instance change the caller's
        // object.
        this.jo = jo;
    }

    private void LoadJson(string _jsonText)
    {
        Html = _jsonText;
        if (_jsonText == null)
        {
            jo = new JObject();
            return;
        }
        else if (_jsonText.Length == 0)
        {
            jo = new JObject();
            return;
        }
         
        string cs = _jsonText.GetStr("descUrl", "counterApi");
        // Rewrites script-style values the parser rejects, e.g. {"t":+new Date,"a":!true,"b":1}
        // becomes {"t":'',"a":false,"b":1}; only occurrences followed by a comma are rewritten.
        jsonText = _jsonText.Replace("+new Date,", "'',");
        jsonText = jsonText.Replace("!true,", "false,");
        // Whatever non-empty text GetStr returns for the two markers is replaced in the patched
        // text by a padded empty-string value.
        if(cs.Length>0)
        {
            jsonText = jsonText.Replace(cs, "          :'',\r\n        ");
        }
        
        // Any parse failure, including JSON whose root is not an object, leaves an empty object
        // instead of throwing; so does text that holds no value (whitespace or null).
        try
        {
            if (jsonText.Length == 0)
            {
                jo = new JObject();
            }
            else
                jo = (JObject)JsonConvert.DeserializeObject(jsonText) ?? new JObject();
        }
        catch (Exception)
        {
            jo = new JObject();
        }
    }

    public Json(string _jsonText)
    {
        LoadJson(_jsonText);
    }

    public string Text
    {
        // Returns the object re-serialized as indented JSON, not the text that was loaded.
        get { return jo.ToString(); }
        // Unlike the string constructor, this applies no patching and no fallback: null throws on
        // Length, and malformed JSON or a non-object root throws from the parse or the cast.
        set
        {
            jsonText = value;
            if (value.Length == 0)
            {
                jo = new JObject();
            }
            else
            {
                jo = (JObject)JsonConvert.DeserializeObject(value) ?? new JObject();
            }
        }
    }

    
    #region 获取json值

    /// <summary>
    /// 获取json字段的值
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <returns></returns>
    public string GetJsonValue(string name)
    {
        // The indexer yields null only for a missing key; a string value comes back without
        // quotes, and an object or array comes back as its JSON text.
        if (jo[name] == null)
        {
            return "";
        }
        else
        {
            return jo[name].ToString();
        }
    }

    /// <summary>
    /// 获取json字段的值
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public string GetJsonValue(string name, string defvalue)
    {

        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            return jo[name].ToString();
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为bool
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public bool GetJsonValue(string name, bool defvalue)
    {

        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            // A JSON true prints as True, hence the lower-casing; 1 and true give true, and any
            // other present value, such as 2 or yes, gives false rather than the default.
            var str = jo[name].ToString().ToLower();
            if (str == "1" || str == "true")
                return true;
            return false;
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为int
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public int GetJsonValue(string name, int defvalue)
    {
        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            // A present value is converted by the ryCommon extension, which is handed the same
            // default.
            return jo[name].ToInt(defvalue);
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为long
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public long GetJsonValue(string name, long defvalue)
    {
        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            return jo[name].ToInt64(defvalue);
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为decimal
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public decimal GetJsonValue(string name, decimal defvalue)
    {
        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            return jo[name].ToDecimal(defvalue);
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为double
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public double GetJsonValue(string name, double defvalue)
    {
        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            return jo[name].ToDouble(defvalue);
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为JObject
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public JObject GetJsonValue(string name, JObject defvalue)
    {
        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            try
            {
                // The cast throws when the field is an array or plain value, and that returns the
                // default; a match is the live child, so edits to it change this object.
                return (JObject)jo[name];
            }
            catch
            {
                return defvalue;
            }
        }
    }

    /// <summary>
    /// 获取json字段的值 转换为JArray
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <param name="defvalue">默认值</param>
    /// <returns></returns>
    public JArray GetJsonValue(string name, JArray defvalue)
    {
        if (jo[name] == null)
        {
            return defvalue;
        }
        else
        {
            try
            {
                // Same rule as the JObject getter, for arrays.
                return (JArray)jo[name];
            }
            catch
            {
                return defvalue;
            }
        }
    }

    /// <summary>
    /// 修改json字段的值
    /// </summary>
    /// <param name="name">json字段</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    public void SetJsonValue(string name, decimal value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    /// <summary>
    /// 修改json字段的值
    /// </summary>
    /// <param name="name">json字段</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    public void SetJsonValue(string name, int value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    /// <summary>
    /// 修改json字段的值
    /// </summary>
    /// <param name="name">json字段</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    public void SetJsonValue(string name, string value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    /// <summary>
    /// 修改json字段的值
    /// </summary>
    /// <param name="name">json字段</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    public void SetJsonValue(string name, bool value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            // Existing and new keys both store 1 or 0, matching Add(string, bool).
            jo[name] = value ? 1 : 0;
        }
    }

    /// <summary>
    /// 修改json字段的值
    /// </summary>
    /// <param name="name">json字段</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    public void SetJsonValue(string name, JObject value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    /// <summary>
    /// 修改json字段的值
    /// </summary>
    /// <param name="name">json字段</param>
    /// <param name="value">值</param>
    /// <returns></returns>
    public void SetJsonValue(string name, JArray value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    /// <summary>
    /// 获取json字段的值
    /// </summary>
    /// <param name="name">Json字段</param>
    /// <returns></returns>
    public DataTable GetJsonValueByTable(string name)
    {
        if (jo[name] == null)
        {
            return new DataTable();
        }
        else
        {
            try
            {
                // The field is re-serialized and parsed as a table, which suits an array of flat
                // objects. Add(string, DataTable) stores the table as a JSON string, whose
                // unquoted text parses back the same way. Any other shape yields an empty table.
                return JsonConvert.DeserializeObject(jo[name].ToString(), typeof(DataTable)) as DataTable;
            }
            catch
            {
                return new DataTable();
            }

        }
    }

    #endregion 获取字段值

    public void Add(string Name, string value)
    {
        try
        {
            // JObject.Add throws on a duplicate name; the exception is dropped, so an existing
            // value stays as it was.
            jo.Add(Name, value);
        }
        catch { }
    }

    public void Add(string Name, JObject value)
    {
        try
        {
            jo.Add(Name, value);
        }
        catch { }
    }

    public void Add(string Name, JArray value)
    {
        try
        {
            jo.Add(Name, value);
        }
        catch { }
    }

    public void Add(string Name, int value)
    {

        try
        {
            jo.Add(Name, value);
        }
        catch { }
    }

    public void Add(string Name, long value)
    {

        try
        {
            jo.Add(Name, value);
        }
        catch { }
    }

    public void Add(string Name, bool value)
    {

        try
        {
            // Stored as 1 or 0 rather than a JSON boolean.
            jo.Add(Name, value ? 1 : 0);
        }
        catch { }
    }
    public void Add(string Name, decimal value)
    {

        try
        {
            jo.Add(Name, value);
        }
        catch { }
    }

    public void Add(string Name, DataTable value)
    {

        try
        {
            // The table is stored as one JSON string value, not as a nested array.
            jo.Add(Name, JsonConvert.SerializeObject(value));
        }
        catch { }
    }

    public void SetValue(string name, string value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    public void SetValue(string name, int value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    public void SetValue(string name, long value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    public void SetValue(string name, decimal value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            jo[name] = value;
        }
    }

    public void SetValue(string name, bool value)
    {
        if (jo[name] == null)
        {
            Add(name, value);
        }
        else
        {
            // A new key goes through Add and gets 1 or 0, while an existing key gets a JSON true
            // or false; the bool getter reads both the same way.
            jo[name] = value;
        }
    }

}
