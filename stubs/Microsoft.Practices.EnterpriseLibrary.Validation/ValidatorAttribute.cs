// Stand-in for Enterprise Library Validation's ValidatorAttribute and StringLengthValidatorAttribute (not served
// by any registry), as 001 and 022 use them; the string-length attribute's validator checks a string's length.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Validation.Validators
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Method | AttributeTargets.Parameter | AttributeTargets.Class,
        AllowMultiple = true, Inherited = false)]
    public abstract class ValidatorAttribute : Attribute
    {
        public string MessageTemplate { get; set; }

        /// <summary>The validator for a member of the given type.</summary>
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
            return new StringLengthValidator(m_LowerBound, m_UpperBound, MessageTemplate);
        }
    }

    /// <summary>Checks that a string's length is between the two bounds, both included.</summary>
    internal sealed class StringLengthValidator : Validator<string>
    {
        private readonly int m_LowerBound;
        private readonly int m_UpperBound;

        public StringLengthValidator(int lowerBound, int upperBound, string messageTemplate)
            : base(messageTemplate, null)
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
