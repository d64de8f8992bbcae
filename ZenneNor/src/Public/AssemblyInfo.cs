namespace ZenneNor.Public
{
    using System.Reflection;

    /// <summary>
    /// Name, title, version, copyright and company of the running program's entry assembly, or of
    /// this assembly where there is no managed entry assembly (inside Outlook).
    /// </summary>
    public static class AssemblyInfo
    {
        private static Assembly Assembly
        {
            get { return System.Reflection.Assembly.GetEntryAssembly() ?? typeof(AssemblyInfo).Assembly; }
        }

        public static string AssemblyName
        {
            get { return Assembly.GetName().Name; }
        }

        public static string AssemblyVersion
        {
            get { return Assembly.GetName().Version.ToString(); }
        }

        public static string AssemblyTitle
        {
            get
            {
                AssemblyTitleAttribute title = Assembly.GetCustomAttribute<AssemblyTitleAttribute>();
                return (null != title && !string.IsNullOrEmpty(title.Title)) ? title.Title : AssemblyName;
            }
        }

        public static string AssemblyCopyright
        {
            get
            {
                AssemblyCopyrightAttribute copyright = Assembly.GetCustomAttribute<AssemblyCopyrightAttribute>();
                return (null != copyright) ? copyright.Copyright : string.Empty;
            }
        }

        public static string AssemblyCompany
        {
            get
            {
                AssemblyCompanyAttribute company = Assembly.GetCustomAttribute<AssemblyCompanyAttribute>();
                return (null != company) ? company.Company : string.Empty;
            }
        }
    }
}
