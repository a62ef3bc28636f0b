/*
 * Sends a request that is not logged in to the forms login page, passing the current URL so the
 * login can return to it.
 */
namespace EvreTix.BLL
{
    using System.Web;
    using System.Web.Security;
    /// <summary>
    /// 管理员
    /// </summary>
    public class B_Admin
    {
        /// <summary>
        /// 未登录时转到登录页，登录后回到本页
        /// </summary>
        public void CheckIsLogin()
        {
            HttpContext context = HttpContext.Current;
            if (!context.Request.IsAuthenticated)
            {
                // RawUrl is URL-encoded so that its own query string stays inside the ReturnUrl
                // value; true ends the current response after the redirect.
                context.Response.Redirect(FormsAuthentication.LoginUrl + "?ReturnUrl=" + HttpUtility.UrlEncode(context.Request.RawUrl), true);
            }
        }
    }
}
