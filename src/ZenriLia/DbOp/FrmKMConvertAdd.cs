using FennoNo;

namespace ZenriLia.DbOp
{
    /// <summary>
    /// 添加/修改税法科目转换
    /// </summary>
    public class FrmKMConvertAdd : SKinForm
    {
        public int isAdd { get; set; } = 1;
    }
}
