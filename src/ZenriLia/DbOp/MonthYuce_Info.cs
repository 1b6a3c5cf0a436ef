/*
 * Holds a month's amount and scales it by the ratio of two static totals that every instance
 * shares.
 */
namespace ZenriLia.DbOp
{
    public class MonthYuce_Info
    {
       private decimal _Money;
       private decimal _CLMoney;

       public  decimal Money { get=>_Money; set=>_Money=value; }
        public decimal YuceMoney { get {

                // A zero total returns 0 instead of throwing DivideByZeroException.
                if (MonthYuce_Info.TotalMoney == 0) {
                    return 0;
                }
                // Money 200, YuceTotalMoney 1000 and TotalMoney 4000 give 200*1000/4000 = 50.
                return Money * MonthYuce_Info.YuceTotalMoney/ MonthYuce_Info.TotalMoney; } }

        public static decimal YuceTotalMoney { get; set; }

        public static decimal TotalMoney { get; set; }
        public decimal CLTotalMoney { get => _CLMoney; set=>_CLMoney=value; }

        public int Month { get; set; } = 0;

    }
}
