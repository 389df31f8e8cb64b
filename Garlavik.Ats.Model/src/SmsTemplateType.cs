/*
 * Describes an SMS template type: its Chinese and English names, description, default template
 * name, body and attachment, and the parameters it offers.
 */
using System;
using System.Collections.Generic;

namespace Garlavik.Ats.Model
{
    [Serializable]
    public class SmsTemplateType
    {
        public Int32 Id { get; set; }
        public String TemplateType { get; set; }
        public String TemplateTypeEn { get; set; }
        public String Description { get; set; }
        public String DefaultTemplateName { get; set; }

        public String DefaultBody { get; set; }
        public String DefaultAttachment { get; set; }

        public IList<SmsTemplateParameter> Parameters { get; set; }
    }
}
