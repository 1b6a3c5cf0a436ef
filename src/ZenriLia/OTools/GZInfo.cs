/*
 * Monthly pay record holding mwage, mshebao and mgjj as long amounts in fen. Only mwage has a yuan
 * form, computed with decimal division so it stays exact: 123456 gives 1234.56.
 */
namespace ZenriLia.OTools
{
    /// <summary>
    /// 月工资,金额以分为单位
    /// </summary>
    public class GZInfo
    {
        public int Id { get; set; }
        public long mwage { get; set; }
        public long mshebao { get; set; }
        public long mgjj { get; set; }
        /// <summary>
        /// 工资(元)
        /// </summary>
        public decimal mwage_money => mwage / 100m;
    }
}
