namespace Garlavik.Daldezo.Database.Properties
{
    /// <summary>
    /// Connection strings of the parameterless data-context constructors, read from the
    /// connectionStrings entries "Garlavik.Daldezo.Database.Properties.Settings.&lt;name&gt;".
    /// </summary>
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=.;Initial Catalog=ResumeSearch;Integrated Security=True")]
        public string ResumeSearchConnectionString
        {
            get { return ((string)(this["ResumeSearchConnectionString"])); }
        }

        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.ConnectionString)]
        [global::System.Configuration.DefaultSettingValueAttribute("Data Source=.;Initial Catalog=ResumeCrawler;Integrated Security=True")]
        public string ResumeCrawlerConnectionString
        {
            get { return ((string)(this["ResumeCrawlerConnectionString"])); }
        }
    }
}
