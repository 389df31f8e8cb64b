/*
 * Binds a comma-separated request value into an int array for MVC actions. It reads by model name
 * from the combined request collection, then falls back to the form, and keeps only pieces that
 * parse as Int32.
 */
using System;
using System.Web.Mvc;
using System.Collections.Generic;

namespace Garlavik.Web.Mvc.ModelBinders
{
    public class IntArrayModelBinder : IModelBinder
    {
        #region IModelBinder 成员

        public object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            // Only fresh binding is supported; an existing model instance causes an exception.
            if (bindingContext.Model != null)
            {
                throw new InvalidCastException("Cannot update instances");
            }
            List<int> intList = new List<int>();
            string intAsString = controllerContext.HttpContext.Request[bindingContext.ModelName];
            if (string.IsNullOrEmpty(intAsString))
            {
                intAsString = controllerContext.HttpContext.Request.Form[bindingContext.ModelName];
            }
            int val = 0;
            if (!string.IsNullOrEmpty(intAsString))
            {

                var split = intAsString.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);

                foreach (var splitItem in split)
                {
                    // Unparseable pieces are dropped silently, so "1,x,3" gives {1, 3}.
                    if (Int32.TryParse(splitItem, out val))
                    {
                        intList.Add(val);
                    }
                }
            }

            // A missing value yields an empty array, never null.
            return intList.ToArray();
        }

        #endregion
    }
}
