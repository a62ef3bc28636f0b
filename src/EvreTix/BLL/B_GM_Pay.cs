namespace EvreTix.BLL
{
    using System.Data;
    using EvreTix.DAL;
    /// <summary>
    /// 充值记录
    /// </summary>
    public class B_GM_Pay
    {
        /// <summary>
        /// 按页面拼好的 where 查充值记录，新的在前
        /// </summary>
        public DataTable SelectOrder(string where)
        {
            return SqlHelper.ExecuteTable("select * from GM_Pay" + where + " order by PayTime desc");
        }
    }
}
