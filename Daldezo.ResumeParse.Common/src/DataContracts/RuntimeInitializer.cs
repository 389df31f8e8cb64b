namespace Daldezo.ResumeParse.Common.DataContracts
{
    /// <summary>
    /// The constructors of RawPersonalInformation and RawProjectExperience call these two steps;
    /// there is nothing to set up at run time or per instance, so both are empty.
    /// </summary>
    internal static class RuntimeInitializer
    {
        internal static void Initialize()
        {
        }
    }

    public sealed partial class RawPersonalInformation
    {
        static partial void InitializeInstance(RawPersonalInformation instance);
    }

    public sealed partial class RawProjectExperience
    {
        static partial void InitializeInstance(RawProjectExperience instance);
    }
}
