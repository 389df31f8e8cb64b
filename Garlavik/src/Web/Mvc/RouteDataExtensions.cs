/*
 * Builds a key naming the current route from area, controller and action.
 */
using System.Web.Routing;

namespace Garlavik.Web.Mvc
{
    public static class RouteDataExtensions
    {
        /// <summary>
        /// 路由url地址
        /// </summary>
        public static string GetRequestRouteUrl(this RouteData routeData)
        {
            // Controller Home and action Index give HomeController_Index; in area Admin the result
            // becomes Admin_HomeController_Index.
            var controllerName = routeData.Values["controller"].ToString() + "Controller";
            var actionName = routeData.Values["action"].ToString();
            var routeValueName = string.Format("{0}_{1}", controllerName, actionName);
            // The area comes from DataTokens, not from route values, and is prefixed only when the
            // key exists and is non-null.
            if (routeData.DataTokens.ContainsKey("area") && routeData.DataTokens["area"] != null)
            {
                routeValueName = string.Format("{0}_{1}", routeData.DataTokens["area"].ToString(), routeValueName);
            }
            return routeValueName;
        }
    }
}
