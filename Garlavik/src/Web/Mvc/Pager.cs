/*
 * Builds the HTML for a pager bar as a ul of list items. The items are first and previous links, a
 * window of up to seven page numbers around the current page, next and last links, the page and
 * record totals, and an optional page-size dropdown. The constructor captures the view's
 * HtmlHelper, the paging numbers and the extra route values. RenderHtml then computes the page
 * count and calls GeneratePageLink for each link and GeneratePageUrl for each size option. Both
 * helpers copy the current route values, set pageIndex or pageSize, merge in the extra values
 * without overriding, and target the current action and controller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.Mvc;
using System.Web.Mvc.Html;
using System.Web.Routing;

namespace Garlavik.Web.Mvc
{
    /// <summary>
    /// 分页辅助类
    /// </summary>
    public class Pager
    {
        /// <summary>
        /// Url辅助类
        /// </summary>
        private UrlHelper _urlHelper;
        /// <summary>
        /// Html辅助类
        /// </summary>
        private HtmlHelper _htmlHelper;
        /// <summary>
        /// 每页显示数量
        /// </summary>
        private readonly int pageSize;
        /// <summary>
        /// 每页显示数量数组
        /// </summary>
        private int[] pageSizeArray = new int[] { 10, 20, 50, 100 };

        /// <summary>
        /// 当前页
        /// </summary>
        private readonly int currentPage;
        /// <summary>
        /// 下一页标签
        /// </summary>
        public string LabelNext { get; set; }
        /// <summary>
        /// 上一页标签
        /// </summary>
        public string LabelPrevious { get; set; }
        /// <summary>
        /// Total record count; RenderHtml divides it by pageSize for the page count and prints it
        /// raw as the record total.
        /// </summary>
        private readonly int totalItemCount;
        /// <summary>
        /// 可以点击的最大页数
        /// </summary>
        public int MaxPageCount { get; private set; }
        /// <summary>
        /// 是否显示每页显示数量
        /// </summary>
        public bool ShowPageSize { get; private set; }
        /// <summary>
        /// 不含有分页的属性列表
        /// </summary>
        private readonly RouteValueDictionary linkWithoutPageValuesDictionary;
        /// <summary>
        /// Suffix for the page-size select element's id, "pageSize_" + id, so several pagers on one
        /// page get distinct ids.
        /// </summary>
        private string id;

        /// <summary>
        /// 构造器
        /// </summary>
        /// <param name="htmlHelper">Html Helper</param>
        /// <param name="pageSize">每页显示数</param>
        /// <param name="currentPage">当前页号</param>
        /// <param name="totalItemCount">总共数据量</param>
        /// <param name="valuesDictionary">不含有分页的属性列表 - query</param>
        /// <param name="labelPrevious">前一页标签</param>
        /// <param name="labelNext">下一页标签</param>
        /// <param name="maxPageCount">可以点击的最大页数</param>
        /// <param name="showPageSize">是否显示每页显示数</param>
        public Pager(HtmlHelper htmlHelper
            , string id // 添加id，供js中选择对应的Dom
            , int pageSize
            , int currentPage
            , int totalItemCount
            , RouteValueDictionary valuesDictionary
            , string labelPrevious
            , string labelNext
            , int maxPageCount
            , bool showPageSize
            ) : this()
        {
            this._htmlHelper = htmlHelper;
            this.pageSize = pageSize;
            this.currentPage = currentPage;
            this.totalItemCount = totalItemCount;
            this.linkWithoutPageValuesDictionary = valuesDictionary;
            this.id = id;
            // Built from the same request context; only GeneratePageUrl uses it, to produce plain
            // URLs for the size options.
            this._urlHelper = new UrlHelper(htmlHelper.ViewContext.RequestContext);
            // A null label keeps the default set by the parameterless constructor, which runs
            // first through this().
            if (labelPrevious != null)
                LabelPrevious = labelPrevious;
            if (labelNext != null)
                LabelNext = labelNext;
            // A maxPageCount of 0 or less means RenderHtml applies no cap to the page count.
            MaxPageCount = maxPageCount;
            ShowPageSize = showPageSize;
        }

        /// <summary>
        /// Sets only the default labels. On its own it leaves both helpers null and every paging
        /// number zero, so rendering relies on the full constructor having run.
        /// </summary>
        public Pager()
        {
            LabelNext = "Next >>";
            LabelPrevious = "<< Previous";
        }

        /// <summary>
        /// 生成Html
        /// </summary>
        /// <returns>返回最终生成的Html</returns>
        public string RenderHtml()
        {
            // Ceiling division: 45 items at 20 per page gives 2.25, so 3 pages; 0 items gives 0
            // pages. The MaxPageCount cap then applies, so a cap of 2 turns 3 into 2.
            int pageCount = (int)Math.Ceiling(totalItemCount / (double)pageSize);
            // 如果最大页数大于0，则按照最大页数计算
            if (MaxPageCount > 0 && pageCount > MaxPageCount)
                pageCount = MaxPageCount;

            StringBuilder result = new StringBuilder("<ul class=\"pages\">");
            // 显示上一页
            if (currentPage > 1)
            {
                // From page 2 onward, links to page 1 and to the previous page are emitted.
                result.AppendFormat("<li class=\"pgNext\">{0}</li>"
                    , GeneratePageLink("|<", 1, null));
                result.AppendFormat("<li class=\"pgNext\">{0}</li>"
                    , GeneratePageLink("<<", currentPage - 1, null));
            }
            else
            {
                // On page 1 the same two items are plain text marked pgEmpty, so the bar keeps its
                // layout.
                result.Append("<li class=\"pgNext pgEmpty\">|<</li>");
                result.Append("<li class=\"pgNext pgEmpty\"><<</li>");
            }

            // 设置页面显示的起始页和结束页
            int startPager = 1;
            // The default window covers pages 1 to 6, used while currentPage is 3 or less.
            int endPager = 6;
            // Past page 3 the window centres on the current page with three pages on each side, so
            // page 10 shows 7 to 13.
            if (currentPage > 3)
            {
                startPager = currentPage - 3;
                endPager = currentPage + 3;
            }
            // Near the end the window is pulled back to the last six pages: 12 pages on page 10
            // gives 7 to 12. With few pages startPager goes below 1 and is clamped next, so 3
            // pages gives 1 to 3.
            if (endPager > pageCount)
            {
                startPager = pageCount - 5;
                endPager = pageCount;
            }
            if (startPager < 1)
                startPager = 1;
            // 显示页码
            for (int x = startPager; x <= endPager; x++)
            {
                // The current page is plain text marked pgCurrent; every other number in the
                // window is a link.
                if (x == currentPage)
                {
                    result.AppendFormat("<li class=\"page-number pgCurrent\">{0}</li>", x);
                }
                else
                {
                    result.AppendFormat("<li class=\"page-number\">{0}</li>", GeneratePageLink(x.ToString(), x, null));
                }
            }


            // 显示下一页
            if (currentPage < pageCount)
            {
                // Next and last links appear only while currentPage is below the capped pageCount,
                // and the last link targets that capped count.
                result.AppendFormat("<li class=\"pgNext\">{0}</li>"
                    , GeneratePageLink(">>", currentPage + 1, null));
                result.AppendFormat("<li class=\"pgNext\">{0}</li>"
                        , GeneratePageLink(">|", pageCount, null));
            }
            else
            {
                // At or past the last page, the same two items are plain text marked pgEmpty.
                result.Append("<li class=\"pgNext pgEmpty\">>></li>");
                result.Append("<li class=\"pgNext pgEmpty\">>|</li>");
            }
            // The page total shows the capped count, while the record total below stays the
            // uncapped totalItemCount.
            result.AppendFormat("<li class=\"pgNone\">共{0}页</li>", pageCount);
            result.AppendFormat("<li class=\"pgText\">&nbsp;{0}条记录&nbsp;</li>", totalItemCount);

            if (ShowPageSize)
            {
                string idPageSize = "pageSize_" + id;
                result.AppendFormat("<li class='selectPageNum'>", new object[0]);
                // Choosing an option navigates to its value, which is a full URL from
                // GeneratePageUrl. The handler calls jQuery's $, so the page must load jQuery.
                result.AppendFormat("每页<select id=\"{0}\" onchange=\"javascript:window.location.href=$(this).val()\">", idPageSize);
                foreach (int size in pageSizeArray)
                {
                    result.Append("<option");
                    // The option equal to the current pageSize is preselected; a pageSize not in
                    // pageSizeArray leaves none selected.
                    if (size == pageSize) result.Append(" selected=\"selected\"");
                    result.AppendFormat(" value=\"{0}\">{1}", GeneratePageUrl(size), size.ToString());
                    result.Append("</option>");
                }
                result.Append("</li>");
                result.Append("</select>条");
            }

            result.Append("</ul>");

            return result.ToString();
        }

        /// <summary>
        /// 生成分页链接
        /// </summary>
        /// <param name="linkText">链接名称</param>
        /// <param name="pageIndex">页码</param>
        /// <param name="htmlAttributes">html属性</param>
        /// <returns>返回分页链接</returns>
        private string GeneratePageLink(string linkText, int pageIndex, object htmlAttributes)
        {
            // page index parameter
            RouteValueDictionary pageLinkValueDictionary = new RouteValueDictionary(_htmlHelper.ViewContext.RouteData.Values);
            // if there is no controller or action specified, then remove the keys (default values are automatically inserted into the dictionary)
            pageLinkValueDictionary.Remove("action");
            // Action and controller are passed to ActionLink separately below, so they are kept
            // out of the route value copy.
            pageLinkValueDictionary.Remove("controller");
            // populate page index parameter value
            if (pageIndex > 0)
                pageLinkValueDictionary["pageIndex"] = pageIndex;
            else
                pageLinkValueDictionary.Remove("pageIndex");

            // values arguments in url
            foreach (KeyValuePair<string, object> pair in linkWithoutPageValuesDictionary)
            {
                // Extra values are added only for keys the current route lacks, so route values
                // and pageIndex take precedence over linkWithoutPageValuesDictionary. Because
                // foreach enumerates that dictionary, it must not be null.
                if (!pageLinkValueDictionary.ContainsKey(pair.Key))
                    pageLinkValueDictionary.Add(pair.Key, pair.Value);
            }
            // Action and controller are read from the original RouteData, not from the copy where
            // they were removed.
            string action = _htmlHelper.ViewContext.RouteData.Values["action"].ToString();
            string controller = _htmlHelper.ViewContext.RouteData.Values["controller"].ToString();
            // RenderHtml always passes null attributes, which gives an empty attribute dictionary.
            // ActionLink encodes linkText, so labels such as "<<" render as text.
            return _htmlHelper.ActionLink(linkText, action, controller
                , pageLinkValueDictionary
                , new RouteValueDictionary(htmlAttributes)).ToHtmlString();
        }

        /// <summary>
        /// 生成页面URL
        /// </summary>
        /// <param name="pageSize">每页显示项数</param>
        /// <returns>返回页面URL</returns>
        private string GeneratePageUrl(int pageSize)
        {
            // page index parameter
            RouteValueDictionary pageLinkValueDictionary = new RouteValueDictionary(_htmlHelper.ViewContext.RouteData.Values);
            // if there is no controller or action specified, then remove the keys (default values are automatically inserted into the dictionary)
            pageLinkValueDictionary.Remove("action");
            // As in GeneratePageLink, action and controller are supplied separately to Action
            // below.
            pageLinkValueDictionary.Remove("controller");
            // populate page index parameter value
            if (pageSize > 0)
            {
                pageLinkValueDictionary["pageSize"] = pageSize;
                // Each size option also resets pageIndex to 1, overriding any pageIndex in the
                // current route.
                pageLinkValueDictionary["pageIndex"] = 1;
            }
            else
                pageLinkValueDictionary.Remove("pageSize");

            // values arguments in url
            foreach (KeyValuePair<string, object> pair in linkWithoutPageValuesDictionary)
            {
                // Existing keys win, so the pageSize and pageIndex set above are never replaced by
                // the extra values.
                if (!pageLinkValueDictionary.ContainsKey(pair.Key))
                    pageLinkValueDictionary.Add(pair.Key, pair.Value);
            }

            string action = _htmlHelper.ViewContext.RouteData.Values["action"].ToString();
            string controller = _htmlHelper.ViewContext.RouteData.Values["controller"].ToString();

            // Returns a bare URL, used as an option value, rather than an anchor tag.
            return _urlHelper.Action(action, controller, pageLinkValueDictionary);
        }
    }
}
