using System;
using System.Collections;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Garlavik.Daldezo.Services.DataContracts {
	/// <summary>
	/// 自定义验证器，用来验证集合成员的Count属性是否不为0
	/// </summary>
	internal sealed class CollectionCountNotZeroValidator : Validator<ICollection> {
		#region Constructors

		/// <summary>
		/// 初始化 <see cref="CollectionCountNotZeroValidator"/> 的新实例。
		/// </summary>
		public CollectionCountNotZeroValidator()
			: base(null, null) {
		}

		#endregion

		#region Properties

		/// <summary>
		/// 自定义消息
		/// </summary>
		protected override string DefaultMessageTemplate {
			get {
				return "属性{1}至少要有一个元素";
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// 执行验证
		/// </summary>
		protected override void DoValidate(ICollection objectToValidate,
			object currentTarget,
			string key,
			ValidationResults validationResults) {
			// Validator<T> passes a null value through to DoValidate, so a null collection is
			// reported here the same way as an empty collection.
			if (objectToValidate == null || objectToValidate.Count == 0) {
				// Placeholders: {0} is the target object, {1} the member key, {2} the Tag; the
				// default template uses only {1}, the member name.
				string message =
					string.Format(this.MessageTemplate, currentTarget, key, this.Tag);
				this.LogValidationResult(validationResults, message, currentTarget, key);
			}
		}

		#endregion
	}

	/// <summary>
	/// 自定义验证器，被应用的类型必须实现ICollection，否则验证器将不知道该验证什么东东
	/// </summary>
	internal class CollectionCountNotZeroValidatorAttribute : ValidatorAttribute {
		#region Overrides of ValidatorAttribute

		/// <summary>
		/// When implemented by a class, creates a <see cref="T:Microsoft.Practices.EnterpriseLibrary.Validation.Validator"/> 
		/// instance for the given <paramref name="targetType"/>.
		/// </summary>
		/// <param name="targetType">Type of the object to validate.</param>        
		/// <returns>Validator implementing the validation.</returns>
		protected override Validator DoCreateValidator(Type targetType) {
			// Checked when the validator is built, so marking a non-collection member fails at
			// setup instead of every validation silently reporting a type mismatch.
			if (!typeof(ICollection).IsAssignableFrom(targetType)) {
				throw new InvalidOperationException("CollectionCountNotZeroValidatorAttribute只能标记在实现了ICollection接口类型的成员上");
			}
			return new CollectionCountNotZeroValidator();
		}

		#endregion
	}
}
