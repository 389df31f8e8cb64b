/*
 * Pairs a template name with a map from string keys to string values for it. The map object is
 * fixed at construction and is filled through Add, through Append or directly through Data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models {
    [DataContract(Namespace=StringHelper.DataContractNamespace)]
    public sealed class Template {
        public Template(string templateName) : this(templateName, new Dictionary<string, string>()) { }
        public Template(string templateName,IDictionary<string,string> data) {

            // data is checked before templateName, so when both are bad the caller gets
            // ArgumentNullException.
            if(data == null)
                throw new ArgumentNullException("data");
            if(string.IsNullOrEmpty(templateName))
                throw new ArgumentException("templateName不能为null或空串");


            TemplateName = templateName;
            // Only the reference is stored, so the caller's dictionary and Data are the same
            // object and changes to one show in the other.
            Data = data;
        }

        

        [DataMember(IsRequired = true)]
        public string TemplateName{ get; set; }

        [DataMember(IsRequired = true)]
        public IDictionary<string, string> Data{ get; private set; }

        public void Add(string key, object value) {
            if(key == null)
                throw new ArgumentNullException("key");

            // Values are stored as their ToString text, and null becomes an empty string; with the
            // default Dictionary a key already present throws ArgumentException.
            Data.Add(key, value == null? string.Empty:value.ToString());
        }

        /// <summary>
        /// 附加现在已经存在的数据到集合中
        /// </summary>
        /// <param name="existingData"></param>
        public void Append(IDictionary<string,string> existingData) {
            // A null map is silently ignored, unlike a null key in Add.
            if(existingData == null)
                return;

            // Entries are added one at a time, so a duplicate key throws part way through and
            // leaves the earlier entries already added.
            foreach(var item in existingData)
                Data.Add(item);
        }
    }
}
