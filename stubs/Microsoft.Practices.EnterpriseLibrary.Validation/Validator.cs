// Stand-in for Enterprise Library Validation's Validator, Validator<T>, ValidationResults and ValidationResult
// (not served by any registry). A validator checks one value and adds a result for each failure; its message
// template gets {0} the target, {1} the key and {2} the tag.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Microsoft.Practices.EnterpriseLibrary.Validation
{
    public abstract class Validator
    {
        private string m_MessageTemplate;

        protected Validator(string messageTemplate, string tag)
        {
            m_MessageTemplate = messageTemplate;
            Tag = tag;
        }

        public string MessageTemplate
        {
            get { return m_MessageTemplate ?? DefaultMessageTemplate; }
            set { m_MessageTemplate = value; }
        }

        public string Tag { get; set; }

        protected abstract string DefaultMessageTemplate { get; }

        public void Validate(object target, ValidationResults validationResults)
        {
            DoValidate(target, target, null, validationResults);
        }

        public abstract void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults);

        protected void LogValidationResult(ValidationResults validationResults, string message, object target, string key)
        {
            validationResults.AddResult(new ValidationResult(message, target, key, Tag, this));
        }
    }

    public abstract class Validator<T> : Validator
    {
        protected Validator(string messageTemplate, string tag)
            : base(messageTemplate, tag)
        {
        }

        /// <summary>A null value or one of another type is reported here; DoValidate(T, …) sees only a T.</summary>
        public override void DoValidate(object objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if (objectToValidate is T)
                DoValidate((T)objectToValidate, currentTarget, key, validationResults);
            else
                LogValidationResult(validationResults,
                    string.Format("The value is not a {0}.", typeof(T).Name), currentTarget, key);
        }

        protected abstract void DoValidate(T objectToValidate, object currentTarget, string key, ValidationResults validationResults);
    }

    public class ValidationResult
    {
        public ValidationResult(string message, object target, string key, string tag, Validator validator)
        {
            Message = message;
            Target = target;
            Key = key;
            Tag = tag;
            Validator = validator;
        }

        public string Message { get; private set; }
        public object Target { get; private set; }
        public string Key { get; private set; }
        public string Tag { get; private set; }
        public Validator Validator { get; private set; }
    }

    public class ValidationResults : IEnumerable<ValidationResult>
    {
        private readonly List<ValidationResult> m_Results = new List<ValidationResult>();

        public bool IsValid
        {
            get { return m_Results.Count == 0; }
        }

        public void AddResult(ValidationResult result)
        {
            m_Results.Add(result);
        }

        public IEnumerator<ValidationResult> GetEnumerator()
        {
            return m_Results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
