using ryCommon;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ZenriLia.Config
{
    /// <summary>
    /// 部门名称查询API
    /// </summary>
    public class DidAPI
    {
        /// <summary>
        /// Shared across all callers and filled on first lookup per department id; entries stay
        /// until ClearCache is called, so renamed departments show old names until then.
        /// </summary>
        private static readonly Hashtable DidCache = new Hashtable();

        /// <summary>
        /// 清楚缓存的数据
        /// </summary>
        public static void ClearCache() { DidCache.Clear(); }

        /// <summary>
        /// 获得部门名称
        /// </summary>
        /// <param name="did"></param>
        /// <returns></returns>
        public static string GetName(int did)
        {
            DbOp.DidInfo info = GetInfo(did);
            if (info == null)
                return "未知";
            return info.Name;
        }
        /// <summary>
        /// 获得部门相关参数
        /// </summary>
        /// <param name="did"></param>
        /// <returns></returns>
        public static DbOp.DidInfo GetInfo(int did)
        {
            // A cached entry, including a cached "未知" placeholder, is returned without asking the
            // server again.
            if (DidCache.ContainsKey(did))
                return (DbOp.DidInfo)DidCache[did];
            var data = API.GetInfo("DidsView", did);
            if (data.IsOK)
            {
                var dt = data.List;
                if (dt.Rows.Count > 0)
                {
                    var r = new DbOp.DidInfo();
                    r.Name = dt.Rows[0]["name"].ToString();
                    r.DidType = dt.Rows[0]["didType"].ToString();
                    DidCache.Add(did, r);
                    return r;
                }
            }
            else if (data.Result == WebAPI.ResultVar.json_DbUnFound)
            {
                var r = new DbOp.DidInfo();
                r.Name = "未知";
                r.DidType = "";
                DidCache.Add(did, r);
                return r;
            }
            // Also reached when the call succeeds but returns no rows; nothing is cached then.
            return null;
        }
    }
}
