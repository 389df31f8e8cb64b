// Stand-in for Enterprise Library Logging's configuration section (not served by any registry). Declared as
//   <section name="loggingConfiguration" type="Microsoft.Practices.EnterpriseLibrary.Logging.Configuration.LoggingSettings, Microsoft.Practices.EnterpriseLibrary.Logging" />
// it reads <loggingConfiguration defaultCategory="…" tracingEnabled="…"> with <formatters> (add name, type,
// template), <listeners> (add name, type, formatter; fileName, header, footer, rollSizeKB, timeStampPattern,
// rollFileExistsBehavior, rollInterval, maxArchivedFiles for the file listeners; initializeData for others),
// <categorySources> (add name, switchValue, listeners/add name) and <specialSources> (allEvents, notProcessed,
// errors, each with switchValue and listeners) into a LoggingConfiguration.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    public class LoggingSettings : IConfigurationSectionHandler
    {
        public const string SectionName = "loggingConfiguration";

        public object Create(object parent, object configContext, XmlNode section)
        {
            var configuration = new LoggingConfiguration();
            configuration.DefaultSource = Attribute(section, "defaultCategory");
            // Here tracingEnabled="false" turns off every log entry, while in Enterprise Library
            // this attribute governs only activity tracing, not logging.
            configuration.IsLoggingEnabled = Attribute(section, "tracingEnabled") != "false";

            var formatters = new Dictionary<string, ILogFormatter>();
            foreach (XmlElement add in section.SelectNodes("formatters/add"))
                formatters[add.GetAttribute("name")] =
                    (ILogFormatter)Activator.CreateInstance(FindType(add.GetAttribute("type")), Attribute(add, "template"));

            var listeners = new Dictionary<string, TraceListener>();
            foreach (XmlElement add in section.SelectNodes("listeners/add"))
                listeners[add.GetAttribute("name")] = CreateListener(add, formatters);

            // Each category source is built with autoFlush true whatever its autoFlush attribute
            // says, unlike Enterprise Library, which reads that attribute; special sources also
            // keep the default of true.
            foreach (XmlElement add in section.SelectNodes("categorySources/add"))
                Fill(configuration.AddLogSource(add.GetAttribute("name"), SourceLevels.All, true), add, listeners);
            Fill(configuration.SpecialSources.AllEvents, section.SelectSingleNode("specialSources/allEvents"), listeners);
            Fill(configuration.SpecialSources.Unprocessed, section.SelectSingleNode("specialSources/notProcessed"), listeners);
            Fill(configuration.SpecialSources.LoggingErrorsAndWarnings, section.SelectSingleNode("specialSources/errors"), listeners);
            return configuration;
        }

        private static void Fill(LogSource source, XmlNode node, Dictionary<string, TraceListener> listeners)
        {
            if (node == null)
                return;
            string level = Attribute(node, "switchValue");
            if (!string.IsNullOrEmpty(level))
                source.Level = (SourceLevels)Enum.Parse(typeof(SourceLevels), level, true);
            foreach (XmlElement add in node.SelectNodes("listeners/add"))
                source.AddTraceListener(listeners[add.GetAttribute("name")]);
        }

        private static TraceListener CreateListener(XmlElement add, Dictionary<string, ILogFormatter> formatters)
        {
            Type type = FindType(add.GetAttribute("type"));
            ILogFormatter formatter = null;
            string formatterName = Attribute(add, "formatter");
            if (!string.IsNullOrEmpty(formatterName))
                formatter = formatters[formatterName];

            TraceListener listener;
            string fileName = Attribute(add, "fileName"), header = Attribute(add, "header"), footer = Attribute(add, "footer");
            if (typeof(RollingFlatFileTraceListener).IsAssignableFrom(type))
                listener = new RollingFlatFileTraceListener(fileName, header, footer, formatter,
                    int.Parse(Attribute(add, "rollSizeKB") ?? "0"), Attribute(add, "timeStampPattern"),
                    (RollFileExistsBehavior)Enum.Parse(typeof(RollFileExistsBehavior), Attribute(add, "rollFileExistsBehavior") ?? "Overwrite", true),
                    (RollInterval)Enum.Parse(typeof(RollInterval), Attribute(add, "rollInterval") ?? "None", true),
                    int.Parse(Attribute(add, "maxArchivedFiles") ?? "0"));
            else if (typeof(FlatFileTraceListener).IsAssignableFrom(type))
                listener = new FlatFileTraceListener(fileName, header, footer, formatter);
            else
            {
                string initializeData = Attribute(add, "initializeData");
                listener = (TraceListener)(initializeData != null
                    ? Activator.CreateInstance(type, initializeData)
                    : Activator.CreateInstance(type));
                var custom = listener as CustomTraceListener;
                if (custom != null && formatter != null)
                    custom.Formatter = formatter;
            }
            listener.Name = add.GetAttribute("name");
            return listener;
        }

        private static string Attribute(XmlNode node, string name)
        {
            var attribute = node.Attributes[name];
            return attribute == null ? null : attribute.Value;
        }

        /// <summary>Finds a type by its assembly-qualified name, leaving out version and key when they don't match.</summary>
        private static Type FindType(string typeName)
        {
            Type type = Type.GetType(typeName, false);
            if (type != null)
                return type;
            var parts = typeName.Split(',');
            string shortName = parts.Length > 1 ? parts[0].Trim() + ", " + parts[1].Trim() : typeName;
            type = Type.GetType(shortName, false);
            if (type == null)
                throw new ConfigurationErrorsException("Type not found: " + typeName);
            return type;
        }
    }
}
