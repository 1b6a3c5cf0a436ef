namespace ZenriLia.DbOp
{
    /// <summary>
    /// 一天的考勤,另带研发占比(研发工时 = 工时 × YF_Percent)
    /// </summary>
    public class DeviceKQ_Item_Info : KQ_Item_Info
    {
        public double YF_Percent { get; set; }
    }
}
