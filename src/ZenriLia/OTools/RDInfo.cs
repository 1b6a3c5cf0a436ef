/*
 * Plain data record for one research project: Id, SN and Name, a double Weight, starttime and
 * endtime as long numbers, and the fields dform, lead, personlist and Des. All strings default to
 * empty rather than null.
 */
namespace ZenriLia.OTools
{
    /// <summary>
    /// 研发项目
    /// </summary>
    public class RDInfo
    {
        public int Id { get; set; }
        public string SN { get; set; } = "";
        public string Name { get; set; } = "";
        public double Weight { get; set; }
        public long starttime { get; set; }
        public long endtime { get; set; }
        public string dform { get; set; } = "";
        public int lead { get; set; }
        public string personlist { get; set; } = "";
        public string Des { get; set; } = "";
    }
}
