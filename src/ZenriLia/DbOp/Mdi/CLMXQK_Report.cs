/*
 * Holds one report row pairing a research project's SN and Name with a single decimal amount,
 * which may be money or hours.
 */
namespace ZenriLia.DbOp.Mdi
{
    public class CLMXQK_Report
    {
        /// <summary>
        /// 研发项目及其金额(或工时)
        /// </summary>
        public class RDMoney
        {
            public string SN { get; set; } = "";
            public string Name { get; set; } = "";
            public decimal Money { get; set; }
        }
    }
}
