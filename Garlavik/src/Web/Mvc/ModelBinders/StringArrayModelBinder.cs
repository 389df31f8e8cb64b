/*
 * Binds a delimited request value into a string array. It reads by model name from the request,
 * then from the form, and splits on comma, semicolon or full-width semicolon.
 */
using System;
using System.Web.Mvc;

namespace Garlavik.Web.Mvc.ModelBinders
{
    public class StringArrayModelBinder : IModelBinder
    {
        #region IModelBinder 成员

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            if (bindingContext.Model != null)
            {
                throw new InvalidCastException("Cannot update instances");
            }
            string keys = controllerContext.HttpContext.Request[bindingContext.ModelName];
            if (string.IsNullOrEmpty(keys))
            {
                keys = controllerContext.HttpContext.Request.Form[bindingContext.ModelName];
            }
            if (!string.IsNullOrEmpty(keys))
            {
                return keys.Split(new[] { ',', ';', '；' }, StringSplitOptions.RemoveEmptyEntries);
            }

            // A missing or empty value yields null, unlike the int binder's empty array.
            return null;
        }

        #endregion
    }
}
