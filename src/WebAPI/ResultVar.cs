/*
 * Integer result codes for API responses. Shared errors lie between -1000 and -1005, success is 1,
 * and account and lookup errors run from -1 to -6.
 */
namespace WebAPI
{
    /// <summary>
    /// 返回码字典
    /// </summary>
    public class ResultVar
    {
        #region 公共返回结果
        public const int json_DbError = -1000;
        public const int json_APIUnFound = -1001;
        public const int json_UnLogin = -1002;
        public const int json_UnAuthorized = -1003;
        public const int json_UserOutDate = -1004;
        /// <summary>请求异常</summary>
        public const int json_CheckError = -1005; 
        #endregion

        /// <summary>成功返回码</summary>
        public const int json_Success = 1;

        /// <summary>用户不存在</summary>
        public const int json_UserUnFound = -1; 
        /// <summary>
        /// Same value as json_UserUnFound, so a result of -1 alone does not tell the two cases
        /// apart.
        /// </summary>
        public const int json_DbUnFound = -1; 
        public const int json_ErrorPwd = -2;
        public const int json_InvalidStr = -3;

        public const int json_ForbiddenUser = -4;
        public const int json_UserExist = -5;
        public const int json_UnFound = -6;
    }
}
