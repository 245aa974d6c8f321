/*
 * Reads and writes a connection file made of a fixed ASCII signature followed by an encrypted
 * block of delimiter-separated values: secret key, connection string and provider description.
 * Loading checks the signature and decrypts the block. If a secret key is stored, it asks the user
 * for it, then matches the provider fields against the configured providers. A remote provider is
 * added to the configuration only when a compatible local one exists. Saving writes the same
 * fields in the same order, so the token positions read in LoadFromStream must follow the append
 * order in SaveToStream.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace DiskCatalogue
{
	using Common;

	public class ConnectionInfo
	{
		public ConnectionInfo()
		{
		}

		private const string FileSignature = "DC0100";
		/// <summary>
		/// The control character 0x0001 separates values, so a value containing it would split into
		/// extra tokens and shift every later position.
		/// </summary>
		private const char ValuesDelimiter = (char)0x0001;
		/// <summary>
		/// Each value is followed by the delimiter, so the saved text ends with a trailing
		/// delimiter and Split yields one extra empty token.
		/// </summary>
		private const string PairFormat = "{0}{1}";

		// this field contains the connection string itself
		private string connectionString = string.Empty;

		public string ConnectionString
		{
			get { return connectionString; }
			set { connectionString = value; }
		}

		// this field contains the secret key
		private string secretKey = string.Empty;

		public string SecretKey
		{
			get { return secretKey; }
			set { secretKey = value; }
		}

		// this field contains the data provider name
		private UserConfig.DataProviderRecord providerRecord = null;

		public UserConfig.DataProviderRecord ProviderRecord
		{
			get { return providerRecord; }
			set { providerRecord = value; }
		}

		public void Clear()
		{
			ConnectionString = string.Empty;
			SecretKey = string.Empty;
			ProviderRecord = null;
		}
		/// <summary>
		/// Returns false when the user cancels the key prompt or runs out of attempts. Throws when
		/// the signature is missing or wrong, or when the provider cannot be resolved.
		/// </summary>
		public bool LoadFromStream(Stream stream)
		{
			bool Result = true;

			// Clears first, so a failed or cancelled load keeps no values from an earlier load.
			Clear();

			if (stream.Length < FileSignature.Length)
				throw new ApplicationException(
							UserConfig.Resources.GetString("ConnectionInfo.InvalidConnectionFile"));
			byte[] Buffer = new byte[FileSignature.Length];
			stream.Read(Buffer, 0, Buffer.Length);
			string s = System.Text.Encoding.ASCII.GetString(Buffer);
			if (s != FileSignature)
				throw new ApplicationException(
							UserConfig.Resources.GetString("ConnectionInfo.InvalidConnectionFile"));
			// Everything after the signature is the encrypted payload.
			Buffer = new byte[stream.Length - stream.Position];
			stream.Read(Buffer, 0, Buffer.Length);
			string S = MiscFunc.DecryptString(Buffer);
			string[] SS = S.Split(ValuesDelimiter);
			// Token 0 is the secret key, and an empty key skips the prompt entirely.
			string key = SaveGetTocken(SS, 0);
			if (key.Length > 0)
			{
				int i = 0;
				using (frmSecretKey f = new frmSecretKey())
				{
					UserConfig.AppearanceSettings.ApplyAppearance(f);
					// The loop runs until a matching key breaks out or Result is set to false.
					while (Result)
					{
						f.SecretKey = string.Empty;
						if (f.ShowDialog(Form.ActiveForm) == DialogResult.OK)
						{
							if (f.SecretKey == key)
								break;
							else
							{
								// The active form's help context is saved and then restored in the
								// finally block, so the error's help topic applies only while the
								// error is shown.
								HelpNavigator SavedNavigator = HelpNavigator.Topic;
								string SaveOldParams = null;
								UserConfig.GetHelpParamsFor(Form.ActiveForm, out SavedNavigator, out SaveOldParams);
								UserConfig.EnableHelpFor(Form.ActiveForm, HelpNavigator.Topic, "/Errors/InvalidSecretKey.htm");
								try
								{
									MiscFunc.ShowError(Form.ActiveForm,
												UserConfig.Resources.GetString("ConnectionInfo.InvalidSecretKey"),
												true);
								}
								finally
								{
									UserConfig.EnableHelpFor(Form.ActiveForm, SavedNavigator, SaveOldParams);
								}
							}
							// i counts wrong keys and starts at 0, so the fourth wrong entry makes
							// ++i equal 4 and ends the loop: four attempts in all.
							if (++i > 3)
								Result = false;
						}
						else
							Result = false;
					}
				}
			}
			if (Result)
			{
				SecretKey = key;
				ConnectionString = SaveGetTocken(SS, 1);
				string asmName = SaveGetTocken(SS, 2);
				string className = SaveGetTocken(SS, 3);
				bool isRemote = MiscFunc.Str2BoolDef(SaveGetTocken(SS, 4), false);
				string remoteProtocol = SaveGetTocken(SS, 5);
				string remoteHost = SaveGetTocken(SS, 6);
				int remotePort = MiscFunc.Str2IntDef(SaveGetTocken(SS, 7), 0);
				string remoteDir = SaveGetTocken(SS, 8);
				string remoteLabel = SaveGetTocken(SS, 9);
				// Records whether any provider matches the assembly and class as a local provider,
				// whatever the remote settings, for the fallback below.
				bool IsProviderPresent = false;
				for (int i = 0; i < UserConfig.Cfg.DataProviderCount; i++)
				{
					UserConfig.DataProviderRecord provider=
						UserConfig.Cfg.GetProvider(i);
					if (!IsProviderPresent)
						IsProviderPresent = provider.EqualsLocal(asmName, className);
					// Remote entries must also match on protocol, host, port and directory, while
					// the label is not compared.
					bool Found =
						isRemote
							? provider.EqualsRemote(
								asmName,
								className,
								remoteProtocol,
								remoteHost,
								remotePort,
								remoteDir)
						:
							provider.EqualsLocal(asmName, className);
					if (Found)
					{
						ProviderRecord = provider;
						break;
					}
				}
				if (ProviderRecord == null)
				{
					// A remote entry with no exact match is registered only when its assembly and
					// class are already known locally.
					if (isRemote)
					{
						if (IsProviderPresent)
						{
							// there is compatible provider, let's add the record about
							// the remote
							int RemoteProviderIndex =
								UserConfig.Cfg.AddRemoteDataProvider(
									asmName,
									className,
									remoteProtocol,
									remoteHost,
									remotePort,
									remoteDir,
									remoteLabel
									);
							// A negative index gives no record, which leads to the exception
							// below.
							if (RemoteProviderIndex >= 0)
								ProviderRecord =
									UserConfig.Cfg.GetProvider(RemoteProviderIndex);
						}
					}
					if (ProviderRecord == null)
						throw new ApplicationException(
							string.Format(
								UserConfig.Resources.GetString("ConnectionInfo.UnknownDataProvider"),
								asmName,
								className
								)
								);
				}
			}
			return Result;
		}
		/// <summary>
		/// Writes fields in the order LoadFromStream reads tokens 0 to 9. The flag and the port are
		/// written as formatted text and read back with the defaults false and 0.
		/// </summary>
		public void SaveToStream(Stream stream)
		{
			byte[] Buffer = System.Text.Encoding.ASCII.GetBytes(FileSignature);
			stream.Write(Buffer, 0, Buffer.Length);

			System.Text.StringBuilder sb = new StringBuilder();
			sb.AppendFormat(PairFormat, SecretKey, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ConnectionString, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.AsmName, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.ClassName, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.IsRemoteProvider, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.RemoteProtocol, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.RemoteHost, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.RemotePort, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.RemoteIISDir, ValuesDelimiter);
			sb.AppendFormat(PairFormat, ProviderRecord.RemoteLabel, ValuesDelimiter);
			Buffer = MiscFunc.EncryptString(sb.ToString());
			stream.Write(Buffer, 0, Buffer.Length);
		}

		/// <summary>
		/// Returns an empty string for missing positions, so a file with fewer tokens loads with
		/// empty values instead of failing.
		/// </summary>
		private string SaveGetTocken(string[] tokens, int index)
		{
			if (tokens.Length > index)
				return tokens[index];
			else
				return string.Empty;
		}
	}
}
