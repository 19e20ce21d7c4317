/*
 * Pairs a validity predicate with either a fixed message or a message generator. The predicate is
 * re-run on every IsValid call.
 */
namespace VELVORA.GEObüro.Abrechnungsmodule.Base
{
	using System;

	public class ValidatorMessage
	{
		private readonly Func<bool> predict;
		private readonly string message;
		private readonly Func<string> messageGenerator;
		
		public string Prefix { get; set; }

		public ValidatorMessage(Func<bool> predict, string message)
		{
			this.predict = predict;
			this.message = message;
		}

		public ValidatorMessage(Func<bool> predict, Func<string> messageGenerator)
		{
			this.predict = predict;
			this.messageGenerator = messageGenerator;
			this.message = null;
		}

		public bool IsValid() => predict();

		public string GetMessage()
		{
			// The fixed message takes precedence over the generator. The result is null only when
			// neither supplies text; otherwise Prefix is prepended, and a null Prefix adds
			// nothing.
			var strMessage = message ?? messageGenerator?.Invoke();

			return strMessage == null ? null : Prefix + strMessage;
		}
	}
}
