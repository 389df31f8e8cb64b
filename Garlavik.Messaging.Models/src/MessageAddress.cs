using System;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models
{
    /// <summary>Represents an email address.</summary>
    [DataContract(Namespace = "Garlavik.Messaging.Models")]
    public sealed class MessageAddress
    {
        #region ctor

        /// <summary>
        /// The display name stays null, so ToString returns the bare address.
        /// </summary>
        public MessageAddress(string address)
            : this(address, null)
        {
        }

        /// <summary>Initializes a <see cref="MessageAddress"/> instance.</summary>
        /// <param name="address">An address that may be an email address or a hostname. The address must not be null.</param>
        /// <param name="displayName">The display name to associate with the email address.</param>
        /// <exception cref="System.ArgumentNullException">The <paramref name="address"/> parameter is <see langword="null"/>.</exception>
        public MessageAddress(string address, string displayName)
        {
            // Only null is rejected, and an empty or malformed address is accepted as is.
            if (address == null)
            {
                throw new ArgumentNullException("address");
            }

            this.Address = address;
            this.DisplayName = displayName;
        }

        #endregion

        #region Public Properties

        /// <summary>Gets the email address represented by this <see cref="MessageAddress"/> instance.</summary>
        /// <value>The email address associated with this instance.</value>
        [DataMember(IsRequired = true)]
        public string Address
        {
            get;
            // Setters are private, so values come only from the constructor or from
            // deserialization.
            private set;
        }

        /// <summary>Gets the display name associated with this email address.</summary>
        /// <value>The display name associated with this email address.</value>
        [DataMember(IsRequired = true)]
        public string DisplayName
        {
            get;
            private set;
        }

        #endregion

        #region Public Methods

        /// <summary>Returns a string representation of this <see cref="MessageAddress"/>.</summary>
        /// <returns>A string that can be passed to the constructor for this class.</returns>
        public override string ToString()
        {
            // An empty display name is treated the same as a missing one.
            if (string.IsNullOrEmpty(this.DisplayName))
            {
                return this.Address;
            }

            // Display name Ann and address A give "Ann"<A>, with no space before the angle
            // bracket.
            return String.Format("\"{0}\"<{1}>", this.DisplayName, this.Address);
        }

        #endregion
    }
}
