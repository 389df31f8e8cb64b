using System;
using System.Linq;
using System.Runtime.Serialization;

namespace Garlavik.Messaging.Models
{
    /// <summary>Contains properties that describe an email message.</summary>
    [DataContract(Namespace = "Garlavik.Messaging.Models")]
    public class Message : IExtensibleDataObject
    {
        #region ctor

        /// <summary>
        /// Only the identifier and creation time are set here. To, CC, Bcc, Template and Type keep
        /// their defaults, so the recipient collections stay null unless deserialization fills
        /// them.
        /// </summary>
        public Message()
        {
            this.GID = Guid.NewGuid();
            this.CreateTime = DateTime.Now;
        }

        /// <summary>
        /// Initializes a new <see cref="Message"/> instance of a specific message type.
        /// </summary>
        /// <param name="messageType">The kind of content to be transferred using this <see cref="Message"/>.</param>
        public Message(MessageType messageType)
            : this(messageType, null)
        {
        }

        /// <summary>
        /// The three recipient collections start empty so callers can add to them straight away,
        /// but Attachments and AlternateViews are left null.
        /// </summary>
        public Message(MessageType messageType, Template template)
        {
            this.Type = messageType;
            this.To = new MessageAddressCollection();
            this.CC = new MessageAddressCollection();
            this.Bcc = new MessageAddressCollection();
            this.Template = template;
            // Every new instance gets a fresh GID, and the public setter lets a stored or received
            // value replace it.
            this.GID = Guid.NewGuid();
            // This is local time, not UTC.
            this.CreateTime = DateTime.Now;
        }
        #endregion

        #region Public Properties

        /// <summary>Gets the type of the content being sent as part of this message.</summary>
        /// <value>The kind of content being sent using this message.</value>
        [DataMember(IsRequired = true)]
        public MessageType Type
        {
            get;
            // The type is fixed once constructed, and only the constructor or the serializer
            // assigns it.
            private set;
        }

        /// <summary>Gets or sets the priority of this message.</summary>
        /// <value>Priority of this message.</value>
        [DataMember]
        public MessagePriority Priority
        {
            get;
            set;
        }

        /// <summary>Gets or sets the subject line for this message.</summary>
        /// <value>The subject line of this message.</value>
        [DataMember]
        public string Subject
        {
            get;
            set;
        }

        /// <summary>Gets or sets the body contents of this message.</summary>
        /// <value>The contents of this message.</value>
        [DataMember(IsRequired = true)]
        public string Body
        {
            // Deserialization fails when incoming data lacks this member.
            get;
            set;
        }

        /// <summary>Gets or sets the from address for this message.</summary>
        /// <value>The from address for this message.</value>
        [DataMember(IsRequired = true)]
        public MessageAddress From
        {
            get;
            set;
        }

        /// <summary>Gets recipients of this message.</summary>
        /// <value>A collection of recipients.</value>
        [DataMember(IsRequired = true)]
        public MessageAddressCollection To
        {
            get;
            // Recipients are added to the existing collection, because the collection itself
            // cannot be replaced from outside.
            private set;
        }

        /// <summary>Gets recipients of this message.</summary>
        /// <value>A collection of recipients.</value>
        [DataMember]
        public MessageAddressCollection CC
        {
            get;
            private set;
        }

        /// <summary>Gets recipients of this message.</summary>
        /// <value>A collection of recipients.</value>
        [DataMember]
        public MessageAddressCollection Bcc
        {
            get;
            private set;
        }

        /// <summary>Gets or sets attachments to be sent with this message.</summary>
        /// <value>One or more objects to be sent as attachments with the message body.</value>
        [DataMember]
        public MessageAttachmentCollection Attachments
        {
            get;
            set;
        }

        /// <summary>Gets or sets alternate views of the message body.</summary>
        /// <value>An object that contains alternate views of the message body.</value>
        [DataMember]
        public MessageAlternateViewCollection AlternateViews
        {
            get;
            set;
        }

        /// <summary>Get or set the body message style</summary>
        [DataMember]
        public BodyStyle BodyStyle
        {
            get;
            set;
        }

        [DataMember]
        public Template Template
        {
            get;
            set;
        }

        [DataMember]
        public int EmployerID
        {
            get;
            set;
        }

        [DataMember]
        public string FuncName
        {
            get;
            set;
        }

        [DataMember]
        public int MsgID
        {
            get;
            set;
        }

        [DataMember]
        public DateTime CreateTime
        {
            get;
            set;
        }

        [DataMember]
        public Guid GID
        {
            get;
            set;
        }

        [DataMember]
        public Int64 CounterUrlID
        {
            get;
            set;
        }

        [DataMember]
        public string CounterUrl
        {
            get;
            set;
        }

        /// <summary>
        /// Keeps members from newer contract versions so they survive a round trip.
        /// </summary>
        public ExtensionDataObject ExtensionData { get; set; }
       
        #endregion
    }
}
