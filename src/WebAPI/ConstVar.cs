/*
 * String constants for API JSON: the names of the result-code and message fields and two fixed
 * values.
 */
namespace WebAPI
{

    /// <summary>
    /// API字典
    /// </summary>
    public class ConstVar
    {
        public const string json_Result = "code";
        public const string json_ResultText = "msg";
        public const string json_Start = "100000";
        public const string Login_Success = "success";
    }
}
