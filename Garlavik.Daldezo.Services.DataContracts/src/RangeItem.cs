/*
 * Generic pair of lower and upper bounds, used by JobDetail for salary, age and years of
 * experience.
 */
using System.Runtime.Serialization;

namespace Garlavik.Daldezo.Services.DataContracts
{
    /// <summary>
    /// {0} takes the contract name of T, so RangeItem&lt;int&gt; serializes as RangeItemOfint.
    /// </summary>
    [DataContract(Name = "RangeItemOf{0}")]
    public sealed class RangeItem<T> : IExtensibleDataObject
    {
        public RangeItem()
        {
        }
        /// <summary>
        /// Stores both ends as given; nothing here compares Minimum with Maximum.
        /// </summary>
        public RangeItem(T minimum, T maximum)
        {
            this.Minimum = minimum;
            this.Maximum = maximum;
        }
        [DataMember]
        public T Minimum { get; set; }
        [DataMember]
        public T Maximum { get; set; }

        #region IExtensibleDataObject 成员

        public ExtensionDataObject ExtensionData
        {
            get;
            set;
        }

        #endregion
    }
}
