namespace Garlavik.Portal.Model
{
    /// <summary>
    /// A user's account on an outside job site, keyed by site in View.Hipost. No code here reads
    /// its members, so it holds none.
    /// </summary>
    public class HipostAccount
    {
    }
}
