// Stand-in for Enterprise Library Validation's Validator, Validator<T> and ValidationResults (not served by any
// registry), with the members the repo's validators (022) use. A validator adds a message to the results for
// each failure; its message template gets {0} the target, {1} the key and {2} the tag.
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
        private readonly string m_MessageTemplate;

        protected Validator(string messageTemplate, string tag)
        {
            m_MessageTemplate = messageTemplate;
            Tag = tag;
        }

        public string MessageTemplate
        {
            get { return m_MessageTemplate ?? DefaultMessageTemplate; }
        }

        public string Tag { get; private set; }

        protected abstract string DefaultMessageTemplate { get; }

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, string key)
        {
            validationResults.AddResult(message);
        }
    }

    public abstract class Validator<T> : Validator
    {
        protected Validator(string messageTemplate, string tag)
            : base(messageTemplate, tag)
        {
        }

        protected abstract void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults);
    }

    public class ValidationResults
    {
        private readonly List<string> m_Messages = new List<string>();

        internal void AddResult(string message)
        {
            m_Messages.Add(message);
        }
    }
}
