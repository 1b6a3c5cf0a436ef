/*
 * Holds one department row as it is returned from the department picker.
 */
namespace ZenriLia.DbOp
{
    /// <summary>
    /// 部门信息
    /// </summary>
    public class DidInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string DidType { get; set; }
    }
}
