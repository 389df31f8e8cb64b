// Stand-in for Enterprise Library Policy Injection's configuration (not served by any registry). Declared as
//   <section name="policyInjection" type="Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration.PolicyInjectionSettings, Microsoft.Practices.EnterpriseLibrary.PolicyInjection" />
// it reads <policyInjection><policies><add name="…"> with <matchingRules><add name="…" attributeType="…"/>
// (a member matches when it carries that attribute) and <handlers><add name="…" type="…" …/> (built with a
// NameValueCollection of the element's other attributes when the type takes one, else with no argument).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml;
using Microsoft.Practices.Unity.InterceptionExtension;

namespace Microsoft.Practices.EnterpriseLibrary.PolicyInjection.Configuration
{
    /// <summary>Names the configuration shape of a call handler built from its type and attributes.</summary>
    public class CustomCallHandlerData
    {
    }

    public class PolicyInjectionSettings : IConfigurationSectionHandler
    {
        public const string SectionName = "policyInjection";

        private readonly List<KeyValuePair<List<Type>, List<ICallHandler>>> m_Policies = new List<KeyValuePair<List<Type>, List<ICallHandler>>>();

        public object Create(object parent, object configContext, XmlNode section)
        {
            var settings = new PolicyInjectionSettings();
            foreach (XmlElement policy in section.SelectNodes("policies/add"))
            {
                var attributes = policy.SelectNodes("matchingRules/add").Cast<XmlElement>()
                    .Select(rule => FindType(rule.GetAttribute("attributeType"))).ToList();
                var handlers = policy.SelectNodes("handlers/add").Cast<XmlElement>().Select(CreateHandler).ToList();
                settings.m_Policies.Add(new KeyValuePair<List<Type>, List<ICallHandler>>(attributes, handlers));
            }
            return settings;
        }

        /// <summary>The handlers of every policy whose matching rules all match the member.</summary>
        internal IEnumerable<ICallHandler> HandlersFor(MethodBase member)
        {
            return m_Policies
                .Where(p => p.Key.All(attribute => member.IsDefined(attribute, true)))
                .SelectMany(p => p.Value);
        }

        private static ICallHandler CreateHandler(XmlElement add)
        {
            Type type = FindType(add.GetAttribute("type"));
            if (type.GetConstructor(new[] { typeof(NameValueCollection) }) == null)
                return (ICallHandler)Activator.CreateInstance(type);
            var values = new NameValueCollection();
            foreach (XmlAttribute attribute in add.Attributes)
                if (attribute.Name != "name" && attribute.Name != "type")
                    values.Add(attribute.Name, attribute.Value);
            return (ICallHandler)Activator.CreateInstance(type, values);
        }

        /// <summary>Finds a type by its assembly-qualified name, leaving out version and key when they don't match.</summary>
        private static Type FindType(string typeName)
        {
            Type type = Type.GetType(typeName, false);
            if (type != null)
                return type;
            var parts = typeName.Split(',');
            type = parts.Length > 1 ? Type.GetType(parts[0].Trim() + ", " + parts[1].Trim(), false) : null;
            if (type == null)
                throw new ConfigurationErrorsException("Type not found: " + typeName);
            return type;
        }
    }
}
