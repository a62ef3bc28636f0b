/*
 * Looks up one game area by its ID through a parameterized query and maps the first matching row
 * into a model object.
 */
namespace EvreTix.BLL
{
    using System.Data;
    using EvreTix.DAL;
    using EvreTix.Model;
    using Npgsql;
    /// <summary>
    /// 游戏区
    /// </summary>
    public class B_Game_Area
    {
        /// <summary>
        /// 按区号取游戏区；没有该区时 AreaName 为空
        /// </summary>
        public M_Game_Area searchGArea(int areaId)
        {
            M_Game_Area marea = new M_Game_Area();
            DataTable dt = SqlHelper.ExecuteTable("select AreaID, AreaName from Game_Area where AreaID=@AreaID", new NpgsqlParameter("AreaID", areaId));
            // With no matching row the model keeps its defaults, AreaID 0 and an empty AreaName.
            if (dt.Rows.Count > 0)
            {
                marea.AreaID = areaId;
                marea.AreaName = dt.Rows[0]["AreaName"].ToString();
            }
            return marea;
        }
    }
}
