// Stand-in for Enterprise Library Validation's ValidatorAttribute, StringLengthValidatorAttribute and
// StringLengthValidator (not served by any registry).
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Class,
        AllowMultiple = true, Inherited = false)]
    public abstract class ValidatorAttribute : Attribute
    {
        public string MessageTemplate { get; set; }
        public string Tag { get; set; }

        /// <summary>The validator for a member of the given type, with this attribute's message template and tag.</summary>
        public Validator CreateValidator(Type targetType)
        {
            var validator = DoCreateValidator(targetType);
            if (MessageTemplate != null)
                validator.MessageTemplate = MessageTemplate;
            if (Tag != null)
                validator.Tag = Tag;
            return validator;
        }

        protected abstract Validator DoCreateValidator(Type targetType);
    }

    public sealed class StringLengthValidatorAttribute : ValidatorAttribute
    {
        private readonly int m_LowerBound;
        private readonly int m_UpperBound;

        public StringLengthValidatorAttribute(int lowerBound, int upperBound)
        {
            m_LowerBound = lowerBound;
            m_UpperBound = upperBound;
        }

        protected override Validator DoCreateValidator(Type targetType)
        {
            return new StringLengthValidator(m_LowerBound, m_UpperBound);
        }
    }

    /// <summary>Checks that a string's length is between the two bounds, both included.</summary>
    public class StringLengthValidator : Validator<string>
    {
        private readonly int m_LowerBound;
        private readonly int m_UpperBound;

        public StringLengthValidator(int lowerBound, int upperBound)
            : base(null, null)
        {
            m_LowerBound = lowerBound;
            m_UpperBound = upperBound;
        }

        protected override string DefaultMessageTemplate
        {
            get { return "The length of {1} must be between " + m_LowerBound + " and " + m_UpperBound + "."; }
        }

        protected override void DoValidate(string objectToValidate, object currentTarget, string key, ValidationResults validationResults)
        {
            if (objectToValidate.Length < m_LowerBound || objectToValidate.Length > m_UpperBound)
                LogValidationResult(validationResults, string.Format(MessageTemplate, currentTarget, key, Tag), currentTarget, key);
        }
    }
}
