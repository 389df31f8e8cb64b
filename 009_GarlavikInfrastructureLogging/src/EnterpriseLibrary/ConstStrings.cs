namespace Garlavik.Infrastructure.Logging.EnterpriseLibrary
{
    static class ConstStrings
    {
        public static readonly string Footer;

        static ConstStrings()
        {
            // Built once, on first use: a line of 1392 dashes.
            Footer = new string('-', 1392);
        }
    }
}
