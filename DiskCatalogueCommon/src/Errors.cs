using System;
using System.Resources;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// User-readable texts of the error codes.
	/// </summary>
	public sealed class Errors
	{
		internal static readonly ResourceManager Resources = new ResourceManager("DiskCatalogue.Common.strings", typeof(Errors).Assembly);

		private Errors()
		{
		}

		/// <summary>The localized text of the code; the code's name when there is none.</summary>
		public static string GetMessage(ErrorCodes code)
		{
			string msg = null;
			try
			{
				msg = Resources.GetString("ErrorCodes." + code.ToString());
			}
			catch (Exception)
			{
			}
			return msg != null ? msg : code.ToString();
		}
	}

	/// <summary>
	/// Thrown by the data accessors when a job needs a logged-in user.
	/// </summary>
	[Serializable]
	public class NotLoggedInException : Exception
	{
		public NotLoggedInException() : base(Errors.GetMessage(ErrorCodes.NotLoggedIn))
		{
		}

		protected NotLoggedInException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
