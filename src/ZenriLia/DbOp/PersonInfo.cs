namespace ZenriLia.DbOp
{
    /// <summary>
    /// 人员信息,人员不存在时 Name 为 null
    /// </summary>
    public class PersonInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string IDCard { get; set; }
        public string Position { get; set; }
    }
}
