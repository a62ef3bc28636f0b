/*
 * Lists the payment orders of one game area, 20 to a page, and lets the user narrow them by
 * payment number, game user, card number and pay time. Page_Load checks access and login, then on
 * the first request loads every order for the areaid query value and binds it. search_Click builds
 * a longer where clause on postback and binds the result the same way. Bind chooses the page and
 * writes the paging links, each carrying areaid, and picking a page in the drop-down redirects to
 * a fresh first request. GetResult and GetCardNum turn raw row values into display text.
 */
namespace EvreTix.WebSite.User
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.Security;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using EvreTix.Model;
    using EvreTix.BLL;
    /// <summary>
    /// 用户中心-----充值查询
    /// 描述：充值单元管理
    /// </summary>
    public class Payment : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
    {
        protected HtmlHead Head1;
        protected Label Label7;
        protected TextBox startDate;
        protected Label Label8;
        protected TextBox endDate;
        protected Label Label1;
        protected TextBox paymentNum;
        protected Label Label2;
        protected TextBox GameNum;
        protected Label Label3;
        protected TextBox cardNum;
        protected Button search;
        protected Repeater gvCard;
        protected Label Allnum;
        protected Label Toppage;
        protected Label Nextpage;
        protected Label Downpage;
        protected Label Endpage;
        protected Label Nowpage;
        protected Label PageSize;
        protected Label pagess;
        protected DropDownList DropDownList1;
        protected HtmlForm form1;

        /// <summary>
        /// Shared by Page_Load and search_Click; both pass it a where clause text that starts with
        /// the area filter.
        /// </summary>
        B_GM_Pay bll = new EvreTix.BLL.B_GM_Pay();
        /// <summary>
        /// Set only on the first request and only when areaid is given, so it stays empty on
        /// postbacks.
        /// </summary>
        public string areaName = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            // The access and login checks run on every request, postbacks included, before any
            // data is read.
            EvreTix.Common.function.AccessRulo();
            EvreTix.BLL.B_Admin badmin = new EvreTix.BLL.B_Admin();
            badmin.CheckIsLogin();

            if (!Page.IsPostBack)
            {
                B_Game_Area barea = new B_Game_Area();
                M_Game_Area marea;
                // The area name is looked up only when areaid is present and not empty, and
                // Convert.ToInt32 throws on a non-numeric value.
                if (Request.QueryString["areaid"] != "" && Request.QueryString["areaid"] != null)
                {
                    marea = barea.searchGArea(Convert.ToInt32(Request.QueryString["areaid"]));
                    areaName = marea.AreaName;
                }
                int areaId;
                // TryParse leaves areaId at 0 when areaid is missing or unreadable, so areaid=abc
                // gives " where AreaID=0".
                int.TryParse(Request.QueryString["areaid"], out areaId);
                DataTable dt = bll.SelectOrder(" where AreaID=" + areaId);
                // An empty result skips Bind, so the repeater, paging labels and drop-down items
                // stay unset.
                if (dt != null && dt.Rows.Count > 0)
                {
                    Bind(dt);
                }
                // This runs after Bind because Bind adds the page items this value has to match.
                if (Request.QueryString["Currentpage"] != null)
                {
                    DropDownList1.SelectedValue = Request.QueryString["Currentpage"];
                }
            }
        }

        protected void search_Click(object sender, EventArgs e)
        {
            int areaId;
            // The area filter comes from the query string just as in Page_Load, so a search never
            // leaves the current area.
            int.TryParse(Request.QueryString["areaid"], out areaId);
            string where = " where AreaID=" + areaId;
            // Text filters are added only when filled in, and single quotes are doubled to keep
            // the text inside the SQL literal, so O'Neil becomes 'O''Neil'.
            if (paymentNum.Text.Trim() != "")
            {
                where += " and paymentNum='" + paymentNum.Text.Trim().Replace("'", "''") + "'";
            }
            // The payment number and game user must match exactly.
            if (GameNum.Text.Trim() != "")
            {
                where += " and GameUser='" + GameNum.Text.Trim().Replace("'", "''") + "'";
            }
                // The card number matches anywhere in CardNum, so 123 finds A1234.
                if (cardNum.Text.Trim() != "")
                {
                    where +=  " and CardNum LIKE '%" + cardNum.Text.Trim().Replace("'", "''") + "%'";
                }
                DataTable dt;
                // Each date box applies on its own, so one box gives an open-ended range. The dates
                // go into the SQL as yyyy-MM-dd HH:mm:ss, whatever the server's culture.
                try
                {
                    if (startDate.Text.Trim() != "" && endDate.Text.Trim() != "")
                    {
                        // When the start date is after the end date, only the alert is written and
                        // no date condition is added, so the search still runs on the other
                        // filters.
                        if (Convert.ToDateTime(startDate.Text) <= Convert.ToDateTime(endDate.Text))
                        {
                            where += " and PayTime >='" + Convert.ToDateTime(startDate.Text).ToString("yyyy-MM-dd HH:mm:ss") + "' and PayTime<='" + Convert.ToDateTime(endDate.Text).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                        }
                        else
                        {
                            Response.Write("<script>alert('开始时间大于结束时间,请重新输入时间！');</script>");
                        }
                    }
                    else if (startDate.Text.Trim() != "" && endDate.Text.Trim() == "")
                    {
                        where += " and PayTime >='" + Convert.ToDateTime(startDate.Text).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    }
                    else if (startDate.Text.Trim() == "" && endDate.Text.Trim() != "")
                    {
                        where += " and PayTime<='" + Convert.ToDateTime(endDate.Text).ToString("yyyy-MM-dd HH:mm:ss") + "'";
                    }
                }
                catch (FormatException)
                {
                    // A date that can't be read adds no date condition either.
                    Response.Write("<script>alert('时间格式不正确,请重新输入时间！');</script>");
                }
                // The query runs even after a date alert, with whatever conditions were added
                // before it.
                dt = bll.SelectOrder(where);
           
            // Unlike Page_Load, an empty result is still bound, so a search with no matches
            // refreshes the list and shows 0 in Allnum.
            if (dt != null)
            {
                Bind(dt);
            }            
        }

        /// <summary>
        /// Works out which page to show and fills the repeater with 20 rows from it. A posted
        /// DropDownList1 value wins over the Currentpage query value. Zero, negative, missing or
        /// too large page numbers all become page 1.
        /// </summary>
        private void Bind(DataTable dt)
        {
            int liuchao = 1;//定义分页后，当前页位置变量！           
            // On a search postback the drop-down posts the page picked earlier, so a new search
            // opens at that page when it exists.
            if (Request.Form["DropDownList1"] != null)
            {
                liuchao = Convert.ToInt32(Request.Form["DropDownList1"]);

            }
            else
            {
                liuchao = Convert.ToInt32(Request.QueryString["CurrentPage"]);
            }
            if (liuchao <= 0)
            {
                liuchao = 1;
            }
            PagedDataSource pds = new PagedDataSource();
            pds.DataSource = dt.DefaultView;

            pds.AllowPaging = true;
            // For example, 45 rows give 3 pages, and the last page holds 5 rows.
            pds.PageSize = 20;
            // A page past the end of the data, such as the posted page of a search that yields
            // fewer pages, shows page 1.
            if (liuchao > pds.PageCount)
            {
                liuchao = 1;
            }
            // CurrentPageIndex is zero-based, so page 3 is index 2 and shows rows 41 to 60.
            pds.CurrentPageIndex = liuchao - 1; //分页，当前列表的页数 
            gvCard.DataSource = pds;
            gvCard.DataBind();
            // Allnum shows the total row count of the result, not the rows on this page.
            Allnum.Text = dt.DefaultView.Count.ToString();
            int totalPageCount = pds.PageCount;
            // Nextpagenum holds the previous page and backs the Nextpage link labelled 上一页, while
            // Downpagenum holds the next page and backs Downpage.
            int Nextpagenum = liuchao - 1;//上一页
            int Downpagenum = liuchao + 1;//下一页 
            // On the last page, the next link is disabled and points at that same page: page 3 of
            // 3 gives Downpagenum 3.
            if (totalPageCount <= liuchao)
            {
                Downpagenum = totalPageCount;
                Downpage.Enabled = false;
            }
            else
            {
                Downpage.Enabled = true;
            }
            // On page 1 the previous number is 0, which Bind turns back into page 1 on the next
            // request.
            if (Nextpagenum <= 0)
            {
                Nextpagenum = 0; Nextpage.Enabled = false;
            }
            else
            {
                Nextpage.Enabled = true;
            }
            // areaid is URL-encoded so the links hand it back unchanged to Page_Load.
            string areaIdParam = HttpUtility.UrlEncode(Request.QueryString["areaid"]);
            // The first-page link passes 0, which Bind turns into page 1.
            Toppage.Text = "<a href=?Currentpage=0" + "&areaid=" + areaIdParam + ">首页</a>";
            Nextpage.Text = "<a href=?Currentpage=" + Nextpagenum + "&areaid=" + areaIdParam + ">上一页</a>";
            Downpage.Text = "<a href=?Currentpage=" + Downpagenum + "&areaid=" + areaIdParam + ">下一页</a>";
            // Page numbers in the links are 1-based, so totalPageCount opens the last page.
            Endpage.Text = "<a href=?Currentpage=" + totalPageCount + "&areaid=" + areaIdParam + ">尾页</a>";
            Nowpage.Text = liuchao.ToString();
            PageSize.Text = totalPageCount.ToString();
            pagess.Text = pds.PageSize.ToString();
            // Page items are added only on the first request, and postbacks do not rebuild the
            // list here.
            if (Page.IsPostBack == false)
            {
                for (int i = 1; i <= totalPageCount; i++)
                {
                    DropDownList1.Items.Add(i.ToString());
                }
            }
        }

        /// <summary>
        /// Maps Status, IsSend and IsChange codes to text of the form result|send|change.
        /// Combinations not listed give an empty string, for example IsSend "0" with IsChange "1",
        /// or any Status other than "0" or "1". For example, ("1","1","2") gives "成功|已发送|改库失败".
        /// </summary>
        public string GetResult(string Status, string IsSend, string IsChange)
        {
            string GetResult = "";
            if (Status == "0") //false:失败
            {
                if (IsSend == "0") //未发送
                {
                    if (IsChange == "0")  //未处理
                    {
                        GetResult = "失败|未发送|未改库";
                    }
                }
                else if (IsSend == "1") //已发送
                {
                    if (IsChange == "0")  //未处理
                    {
                        GetResult = "失败|已发送|未改库";
                    }
                    else if (IsChange == "1")//已处理
                    {
                        GetResult = "失败|已发送|已改库";
                    }
                    else if (IsChange == "2")//处理失败
                    {
                        GetResult = "失败|已发送|改库失败";
                    }
                }
                else if (IsSend == "2") //发送失败
                {
                    if (IsChange == "0")  //未处理
                    {
                        GetResult = "失败|发送失败|未改库";
                    }
                    else if (IsChange == "1")//已处理
                    {
                        GetResult = "失败|发送失败|已改库";
                    }
                    else if (IsChange == "2")//处理失败
                    {
                        GetResult = "失败|发送失败|改库失败";
                    }
                }
            }
            else if (Status == "1")//true：成功
            {
                if (IsSend == "0") //未发送
                {
                    if (IsChange == "0")  //未处理
                    {
                        GetResult = "成功|未发送|未改库";
                    }
                }
                else if (IsSend == "1") //已发送
                {
                    if (IsChange == "0")  //未处理
                    {
                        GetResult = "成功|已发送|未改库";
                    }
                    else if (IsChange == "1")//已处理
                    {
                        GetResult = "成功|已发送|已改库";
                    }
                    else if (IsChange == "2")//处理失败
                    {
                        GetResult = "成功|已发送|改库失败";
                    }
                }
                else if (IsSend == "2") //发送失败
                {
                    if (IsChange == "0")  //未处理
                    {
                        GetResult = "成功|发送失败|未改库";
                    }
                    else if (IsChange == "1")//已处理
                    {
                        GetResult = "成功|发送失败|已改库";
                    }
                    else if (IsChange == "2")//处理失败
                    {
                        GetResult = "成功|发送失败|改库失败";
                    }
                }
            }
            return GetResult;
        }

        public string GetCardNum(string cardNum)
        {
            string cardNums = "";
            // A single space marks a payment without a card and shows 网银支付, while an empty string
            // is returned as it is.
            if (cardNum == " ")
            {
                cardNums = "网银支付";
            }
            else
            {
                // Commas become line breaks, so "A,B" shows A and B on separate lines.
                cardNums = cardNum.Replace(",", "</br>");
            }
            return cardNums;
        }

        protected void DropDownList1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The redirect starts a fresh request, so the first-load path in Page_Load binds the
            // chosen page for the same area.
            Response.Redirect("Payment.aspx?Currentpage=" + DropDownList1.SelectedValue + "&areaid=" + Request.QueryString["areaid"]);
        }
    }
}
