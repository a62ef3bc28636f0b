/*
 * Holds one game area's ID and name; the name starts empty rather than null.
 */
namespace EvreTix.Model
{
    /// <summary>
    /// 游戏区
    /// </summary>
    public class M_Game_Area
    {
        public int AreaID { get; set; }
        public string AreaName { get; set; } = "";
    }
}
