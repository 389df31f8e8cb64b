/*
 * Times MVC action execution and result execution by starting a Timing in each Executing hook and
 * stopping it in the matching Executed hook. The started Timing passes between the hooks through
 * HttpContext.Items under separate keys, so the action and result phases are timed independently
 * within one request. Names combine area, controller and action, with the attribute's own name
 * appended when one is given.
 */
using System;
using System.Web.Routing;
using Garlavik.Diagnostics;
using System.Web.Mvc;

namespace Garlavik.Web.Mvc
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = true)]
    public class TimingAttribute : FilterAttribute, IActionFilter, IResultFilter
    {
        private static readonly string actionTimingKey = "__actionTiming__";
        private static readonly string resultTimingKey = "__resultTiming__";

        /// <summary>
        /// Static, so it holds the name given to whichever instance was last constructed with a
        /// name; per-instance naming uses timingName instead.
        /// </summary>
        public static string Name { get; private set; }

        private readonly string timingName;

        public TimingAttribute()
        {
        }

        public TimingAttribute(string name)
        {
            Name = name;
            timingName = name;
        }

        public void OnActionExecuted(ActionExecutedContext filterContext)
        {
            Timing timing = filterContext.HttpContext.Items[actionTimingKey] as Timing;
            // A null timing means no Executing hook stored one for this request, so nothing is
            // stopped.
            if (timing != null)
            {
                Timing.Stop(timing); 
            }
        }

        public void OnActionExecuting(ActionExecutingContext filterContext)
        {
            // For controller Home and action Index this starts HomeController_Index_ActionExecute.
            Timing timing = Timing.Start(GetTimingName(filterContext.RouteData) + "_ActionExecute"); 
            filterContext.HttpContext.Items[actionTimingKey] = timing;
        }

        public void OnResultExecuted(ResultExecutedContext filterContext)
        {
            Timing timing = filterContext.HttpContext.Items[resultTimingKey] as Timing;
            if (timing != null)
            {
                Timing.Stop(timing);
            }
        }

        public void OnResultExecuting(ResultExecutingContext filterContext)
        {
            // For the same route this starts HomeController_Index_ResultExecute, stored under its
            // own key so it does not replace the action timing.
            Timing timing = Timing.Start(GetTimingName(filterContext.RouteData) + "_ResultExecute");
            filterContext.HttpContext.Items[resultTimingKey] = timing;
        }

        /// <summary>
        /// The same naming as GetRequestRouteUrl, with this attribute's name appended when it is set.
        /// </summary>
        private string GetTimingName(RouteData routeData)
        {
            string result = string.Empty;
            var controllerName = routeData.Values["controller"].ToString() + "Controller";
            var actionName = routeData.Values["action"].ToString();
            var routeValueName = string.Format("{0}_{1}", controllerName, actionName);
            if (routeData.DataTokens.ContainsKey("area") && routeData.DataTokens["area"] != null)
            {
                routeValueName = string.Format("{0}_{1}", routeData.DataTokens["area"].ToString(), routeValueName);
            }
            // A name of "db" gives HomeController_Index_db; with no name the route part is used
            // alone.
            if (!string.IsNullOrEmpty(timingName))
            {
                result = string.Format("{0}_{1}", routeValueName, timingName);
            }
            else
            {
                result = routeValueName;
            }

            return result;
        }
    }
}
