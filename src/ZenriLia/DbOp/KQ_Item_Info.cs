/*
 * Holds one day's values for two parallel slots, each with a plain value, an RD value, weight
 * fields and hours. The read-only Text properties return the RD value when it is non-empty and
 * fall back to the plain value otherwise. Hours start from Public_Config.
 */
namespace ZenriLia.DbOp {
    public class KQ_Item_Info {
        /// <summary>
        /// ¹¤ÖÖ1£¨ÓÅÏÈÈ¡RD£©
        /// </summary>
        public string GZ1_Text {
            get {
                // An empty RD counts as absent: with GZ1 "A" and GZ1_RD "" this returns "A", and
                // with GZ1_RD "B" it returns "B".
                if (this.GZ1_RD.Length > 0) {
                    return this.GZ1_RD;
                } else return this.GZ1;
            }
        }

        /// <summary>
        /// ¹¤ÖÖ2£¨ÓÅÏÈÈ¡RD£©
        /// </summary>
        public string GZ2_Text {
            get {
                if (this.GZ2_RD.Length > 0) {
                    return this.GZ2_RD;
                } else return this.GZ2;
            }
        }


        public int Day { get; set; } = 0;

        /// <summary>
        /// ¹¤ÖÖ1£¨£©
        /// </summary>
        public string GZ1 { get; set; } = "";
        /// <summary>
        /// ¹¤ÖÖ1RD
        /// </summary>
        public string GZ1_RD { get; set; } = "";

        public string GZ1_RD_Weight { get; set; } = "";
        public double GZ1_RD_TotalWeight { get; set; } = 0;
        /// <summary>
        /// Copied from Public_Config when the instance is constructed, so later config changes
        /// leave existing items unchanged.
        /// </summary>
        public int GZ1_Hours { get; set; } = Public_Config.GZ1_Hours;



        /// <summary>
        /// ¹¤ÖÖ2£¨ÓÅÏÈÈ¡RD£©
        /// </summary>
        public string GZ2 { get; set; } = "";
        /// <summary>
        /// ¹¤ÖÖ2RD
        /// </summary>
        public string GZ2_RD { get; set; } = "";

        public string GZ2_RD_Weight { get; set; } = "";
        public double GZ2_RD_TotalWeight { get; set; } = 0;
        /// <summary>
        /// Same construction-time default as GZ1_Hours, read from its own config value.
        /// </summary>
        public int GZ2_Hours { get; set; } = Public_Config.GZ2_Hours;
    }
}
