using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Resources;
using System.Text;
using System.Web;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Access to www.freedb.org, the free CDDB database
	/// </summary>
	public class FreeDBComms : IDisposable
	{
		/// <summary>
		/// Line terminator for every command sent and every line read. Commands lacking it get it
		/// appended before sending.
		/// </summary>
		public const string CrLf = "\r\n";
		public const string Dot = ".";
        // Supported protocol
        public const int DefProtocolLevel = 6;
        // default site for direct communication(freedb.org CDDBP)
        public static readonly SiteEntry DefCDDBPSite = SiteEntry.FromString("freedb.freedb.org cddbp 8880 - N000.00 W000.00 Random freedb server", DefProtocolLevel);
        // default site for HTTP communication
        public static readonly SiteEntry DefHTTPSite = SiteEntry.FromString("freedb.freedb.org http 80 /~cddb/cddb.cgi N000.00 W000.00 Random freedb server",
            DefProtocolLevel);
        // default sites
        public static readonly SiteEntry[] DefSites = new SiteEntry[] { DefCDDBPSite, DefHTTPSite };

        /// <summary>
        /// Shared by all instances and filled on first use by ResponseMessages.
        /// </summary>
        private static Hashtable responseMessages = null;

        /// <summary>
        /// Marks the end of a multi-line reply: a line holding only a dot.
        /// </summary>
        public const string CDDBTerminator = CrLf + "." + CrLf;
		public delegate void StatusChangeHandler(FreeDBComms sender, string message);
		public StatusChangeHandler OnStatusChange = null;

		private string lastError = String.Empty;

		// member variables
		private TcpClient client = null;
		private NetworkStream socketStream = null;
		/// <summary>
		/// Both timeouts are in seconds and are multiplied by 1000 where they are applied. 0 means
		/// wait forever.
		/// </summary>
		private int receiveTimeout = 30;
		private int sendTimeout = 30;
        private string freedbGreeting = String.Empty;

        /// <summary>
        /// Encoding used for outgoing commands. It is switched only when the negotiated level
        /// changes, and reset to ASCII on disconnect.
        /// </summary>
        private Encoding curEncoding = Encoding.ASCII; // we'll take this encoding between language server 6
        private bool isLoggedIn = false;
        /// <summary>
        /// Level 1 until proto negotiation changes it. It decides the text decoding, whether
        /// arguments may be quoted and how site lines are split.
        /// </summary>
        private int protocolLevel = 1;

		private bool usingHTTP = false;

        // HTTP variables
        private string httpHello = String.Empty;	// stores HTTP hello param
        private string httpProto = String.Empty;	// stores proto param
        /// <summary>
        /// Starts as the default HTTP site. Login replaces it when the chosen site is HTTP.
        /// </summary>
        private SiteEntry httpSiteEntry = DefHTTPSite;
        private bool httpProxyRequiresAuth = false;
        private string httpProxyUserName = String.Empty;
        private string httpProxyPassword = String.Empty;

        #region Log
        private Logger log = new Logger(AppDomain.CurrentDomain.BaseDirectory + "FreeDB.log", "FreeDB");
        #endregion

        #region Nested types
        /// <summary>
        /// freedb mirror site, as returned by the 'sites' command
        /// </summary>
        public class SiteEntry
        {
            public string receivedString = String.Empty;
            public string host = String.Empty;
            public string protocol = String.Empty;
            public int port = 0;
            public string address = String.Empty;

            /// <summary>
            /// Instances come only from FromString, which returns null for lines it cannot parse.
            /// </summary>
            private SiteEntry()
            {
            }
            /// <summary>
            /// Whether the site is accessed through HTTP
            /// </summary>
            public bool IsHttp
            {
                // Case-insensitive, so "HTTP" and "http" both select HTTP mode in Login.
                get { return String.Compare(protocol, "http", true) == 0; }
            }
            public override string ToString()
            {
                return receivedString;
            }
            /// <summary>
            /// Equality and hashing use the raw line only, so two lines differing only in spacing
            /// count as different sites.
            /// </summary>
            public override bool Equals(object obj)
            {
                SiteEntry other = obj as SiteEntry;
                return other != null && other.receivedString == receivedString;
            }
            public override int GetHashCode()
            {
                return receivedString.GetHashCode();
            }
            // Builds a site entry from a site line: host [protocol] port [address] ...
            // Protocol and address are only part of the line from protocol level 3 on
            public static SiteEntry FromString(string s, int protocolLevel)
            {
                // Split on single spaces, so each run of two spaces yields an empty field and
                // shifts the later positions.
                string[] fields = s.Split(' ');
                // At least host, one field and a port-like field are needed. Shorter lines give
                // null.
                if (fields.Length >= 3)
                {
                    SiteEntry site = new SiteEntry();
                    site.receivedString = s;
                    site.host = fields[0];
                    if (protocolLevel >= 3)
                        site.protocol = fields[1];
                    // From level 3 the port is the third field, before that the second. For the
                    // default CDDBP line this gives host "freedb.freedb.org", protocol "cddbp",
                    // port 8880, address "-".
                    site.port = MiscFunc.Str2IntDef(fields[protocolLevel >= 3 ? 2 : 1], 0);
                    if (protocolLevel >= 3 && fields.Length >= 4)
                        site.address = fields[3];
                    // A port that is missing, non-numeric or not positive rejects the whole line,
                    // so callers can skip null entries.
                    if (site.port <= 0)
                        return null;
                    return site;
                }
                return null;
            }
        }

        /// <summary>
        /// Disk match returned by a 'cddb query' command
        /// </summary>
        public class DiskEntry
        {
            /// <summary>
            /// All three fields come from one reply line. No field is checked beyond there being at
            /// least three words.
            /// </summary>
            public string categ = String.Empty;
            public string discid = String.Empty;
            public string dtitle = String.Empty;

            private DiskEntry()
            {
            }
            // Builds a disk entry from a match line: category discid title
            internal static DiskEntry FromString(string s)
            {
                string[] fields = s.Split(' ');
                if (fields.Length >= 3)
                {
                    DiskEntry entry = new DiskEntry();
                    entry.categ = fields[0];
                    entry.discid = fields[1];
                    // The title is the rest of the line after the category, the disc id and their
                    // two separating spaces, so titles with spaces stay whole. "rock 7a0b3c0d
                    // Artist / Album" gives "Artist / Album".
                    entry.dtitle = s.Substring(entry.categ.Length + entry.discid.Length + 2);
                    // Removes a trailing CR or LF left when the line was cut from a raw reply.
                    entry.dtitle = entry.dtitle.TrimEnd(CrLf.ToCharArray());
                    return entry;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Closes the connection to the freedb server
        /// </summary>
        public void Dispose()
        {
            // Sends "quit" when connected, then closes the socket and resets all session state.
            Disconnect();
        }

        #region Setters & Getters
        /// <summary>
        /// Called on every send, read and phase change, and also with whole server replies.
        /// Handlers run on the calling thread.
        /// </summary>
        protected virtual void DoOnStatusChange(string message)
		{
			if (OnStatusChange != null)
				OnStatusChange(this, message);
        }
		/// <summary>
		/// Return last error occurred
		/// </summary>
		public string LastError
		{
			get { return lastError; }
		}
        /// <summary>
        /// Only a CDDBP greeting carries the access flag. In HTTP mode, or with no greeting stored,
        /// this reports read-only.
        /// </summary>
        private bool IsReadOnlyAccess
        {
            get
            {
                // freedb greeting contains an access flag in the responsecode
                if (!usingHTTP)
                {
                    string responseCode = GetResponseCode(freedbGreeting);
                    if (responseCode.Length > 0)
                    {
                        int rc = MiscFunc.Str2IntDef(responseCode, 0);
                        // Any greeting code other than 201, including 200, counts as read-write.
                        return (rc == 201); // 201 code means read only access
                    }
                }
                return true;
            }
        }
		/// <summary>
		/// Whether this instance has an open connection to freedb server or not
		/// </summary>
		public bool IsConnected
		{
			// Connection state is tied to the stream, not the client. Connect sets the stream
			// before the greeting is checked.
			get { return socketStream != null; }
		}
		/// <summary>
		/// Time to wait before the pending Receive operation dies with a timeout error
		/// 0: no timeout (wait forever)
		/// </summary>
		public int ReceiveTimeout
		{
			get { return receiveTimeout; }
			// The new value is applied to the TCP client only when the next connection is made.
			// The read loop and HTTP requests read it on each call.
			set { receiveTimeout = value; }
		}
		/// <summary>
		/// Time to wait before the pending Send operation dies with a timeout error
		/// 0: no timeout (wait forever)
		/// </summary>
		public int SendTimeout
		{
			get { return sendTimeout; }
			set { sendTimeout = value; }
		}
        /// <summary>
        /// Sets http proxy parameters. 
        /// </summary>
        /// <param name="proxyRequiresAuth">'True' if the proxy needs authentication</param>
        /// <param name="proxyUserName">Authentication user name</param>
        /// <param name="proxyPassword">Authentication password</param>
        /// <remarks>Call before <see cref="Connect"/> to be taken into account</remarks>
        public void SetHttpProxyParams(bool proxyRequiresAuth, string proxyUserName, string proxyPassword)
        {
            // The credentials are read by SubmitHttpRequest on each request.
            httpProxyRequiresAuth = proxyRequiresAuth;
            httpProxyUserName = proxyUserName;
            httpProxyPassword = proxyPassword;
        }
        #endregion

        #region Low Level transport functions
        /// <summary>
        /// Returns true only if an open client was closed. The state reset below runs even without
        /// a client, so HTTP mode is also cleared.
        /// </summary>
        private bool Disconnect()
		{
            bool res = false;
            if (client != null)
            {
                try
                {
                    // "quit" must go out while the stream still exists. Errors while quitting or
                    // closing are swallowed so the reset still happens.
                    Quit();
                    DoOnStatusChange(Loc.GetString("FreeDBComms.Disconnecting"));
                    client.Close();
                    res = true;
                }
                catch (Exception)
                {
                }
                finally
                {
                    client = null;
                    socketStream = null;
                }
            }
            isLoggedIn = false;
            usingHTTP = false;
            // Reset together with the encoding, so a new session starts decoding as ASCII,
            // matching level 1.
            protocolLevel = 1; // default protocol level
            freedbGreeting = String.Empty;
            curEncoding = Encoding.ASCII; //low level protocol
            return res;
		}
		// Read data from socket until terminator string or timeout expires
		private string ReadFromServer(string terminator)
		{
			DoOnStatusChange(Loc.GetString("FreeDBComms.ReadingData"));

            // It's hard to predict when no more data is expected from server
            // I check feedback from NetworkStream.DataAvailable and a normal response terminator
            // Reception stops on the terminator, or when no data has been received within the receive timeout

            ArrayList aiResponse = new ArrayList();
            string res;
            bool finish;

            try
			{
				// Read from socket until terminator string or until timeout
				finish = false;
				// Time of the last byte received. The timeout measures silence since then, not the
				// total reply time, so a slow but steady reply is never cut.
				DateTime stickyLimit = DateTime.Now;

				while (true)
				{
					while (socketStream.DataAvailable)
					{
						// Read one byte at a time so the terminator can be seen exactly where it
						// ends and nothing after it is consumed.
						int nextbyte = socketStream.ReadByte();
						// byte value must be a unsigned char, hence, min value is 0!
						byte ubChar = (byte)nextbyte;

						stickyLimit = DateTime.Now;						// update time stamp
						aiResponse.Add(ubChar);								// memorize byte
						if (aiResponse.Count >= terminator.Length)		// check string match
						{
							// Only the last terminator-length bytes are decoded and compared. For
							// CDDBTerminator that is the final 5 bytes, checked after every byte.
							res = ConvertInput((byte[])aiResponse.ToArray(typeof(byte)), aiResponse.Count - terminator.Length, terminator.Length);
							finish = res == terminator;					// terminator match?
							if (finish)
								break;
						}
					}
					if (finish)
						break;
					// With no data available, the loop polls every 200 ms instead of blocking, so
					// the timeout check gets a chance to run.
					System.Threading.Thread.Sleep(200);					// sleep for a while...
					// ReceiveTimeout is in seconds. With 30, reading stops after 30 s without a
					// new byte.
					if (ReceiveTimeout != 0 && (stickyLimit.AddMilliseconds(ReceiveTimeout * 1000) <= DateTime.Now))	// timeout expired
						break;
				}
				// With a timeout of 0 the loop only leaves on the terminator, so this throw cannot
				// be reached in that case.
				if (ReceiveTimeout > 0 && !finish)
					throw new SocketException(10060);						// raise 'WSAETIMEDOUT' exception because no valid response has been received
			}
			catch (Exception ex)
			{
				// show error to client
				lastError = ex.Message;
				// An empty result is how callers detect a failed read. Response checks treat it as
				// an invalid code.
				return String.Empty;
			}
			// build returned string from received bytes
			res = ConvertInput((byte[])aiResponse.ToArray(typeof(byte)), 0, aiResponse.Count);

			DoOnStatusChange(res);
			log.trace("Response: {0}", res);
			return res;
		}

		// Unicode to any conversion
		private string ConvertInput(byte[] b, int index, int count)
		{
			// From level 6 the server sends UTF-8. Below that, replies are decoded as ASCII.
			if (protocolLevel >= 6)
				return UTF8ToDefault(b, index, count);
			else
				return Encoding.ASCII.GetString(b, index, count);
		}
        // Converts utf-8 bytes to string
        // /!\ Drops null characters
        private string UTF8ToDefault(byte[] utf8, int index, int count)
        {
            // Decoding goes through UTF-16 bytes and is then read back as UTF-16 text.
            byte[] u16 = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, utf8, index, count);   // convert to wide char
            char[] chars = Encoding.Unicode.GetChars(u16);                                      // convert to string
            StringBuilder sb = new StringBuilder(chars.Length);
            foreach (char c in chars)
            {
                // NUL characters from the conversion are dropped so they do not reach parsed
                // strings.
                if (c != '\0')
                    sb.Append(c);
            }
            return sb.ToString();
        }

        // Read a text line from server (until CRLF sequence)
		private string ReadLine()
		{
			// Reads up to and including the first CRLF. An empty result still means an error or
			// timeout.
			string res = ReadFromServer(CrLf);
			// Trim trailing CRLF
			if (res.EndsWith(CrLf))
				res = res.Remove(res.Length - CrLf.Length, CrLf.Length);
			return res;
		}
		#endregion

		#region Response Handling
		private Hashtable ResponseMessages
		{
			get
			{
                // Built lazily once. Only the codes listed here get a text in
                // GetResponseCodeMessage.
                if (responseMessages == null)
                {
                    responseMessages = new Hashtable();
                    responseMessages.Add(200, "OK");

                    responseMessages.Add(201, "OK, read only");
                    responseMessages.Add(202, "No match found");
                    responseMessages.Add(210, "Okay the data follow");

                    responseMessages.Add(211, "Found inexact matches, list follows (until terminating marker)");
                    responseMessages.Add(320, "OK, input CDDB data");
                    responseMessages.Add(401, "No information available");

                    responseMessages.Add(402, "Server error");
                    responseMessages.Add(403, "Database entry is corrupt");
                    responseMessages.Add(409, "No handshake");

                    responseMessages.Add(431, "Handshake not successful, closing connection");
                    responseMessages.Add(432, "No connections allowed: permission denied");
                    responseMessages.Add(433, "No connections allowed: too many online users");

                    responseMessages.Add(434, "No connections allowed: system load too high");
                    responseMessages.Add(500, "Command Syntax error");
                    responseMessages.Add(501, "Invalid input / Rejected");
                }
                return responseMessages;
			}
		}
		// Return detailed response message of an error
        private string GetResponseCodeMessage(string response)
        {
            // An empty reply means the read itself failed, so the transport error already in
            // LastError is returned instead.
            if (response.Length > 0)
            {
                int responseCode = MiscFunc.Str2IntDef(GetResponseCode(response), 0);
                if (ResponseMessages.ContainsKey(responseCode))
                    return MiscFunc.SafeToString(ResponseMessages[responseCode], String.Empty);
            }
            else
                return lastError;

            // A code outside the table, or a non-numeric code, gives an empty message.
            return String.Empty;
        }
        // Get server response code from response
        private string GetResponseCode(string response)
        {
            // Replies start with a three-digit code. "210 Found exact matches" gives "210".
            // Shorter input gives an empty string.
            if (response.Length >= 3)
                return response.Substring(0, 3);
            return String.Empty;
        }

        // True if return code is valid. Does not tell whether the code says 'OK' or an error!
        private bool IsResponseOK(string response)
        {
            int responseCode = MiscFunc.Str2IntDef(GetResponseCode(response), 0);
            // Accepts any numeric code below 300. It also covers 202 "no match", which callers
            // exclude themselves. "401" and a non-numeric code are both rejected.
            return (responseCode != 0 && responseCode < 300);
        }
        // True if server is ready for receiving commands. response MUST BE a valid one
        private bool ServerReadyForCommands(string response)
        {
            // The middle digit of the code is tested: x0x means ready for commands. Example:
            // "200".
            return response.Length > 1 && response[1] == '0';
        }
        // True if server will disconnect. response MUST BE a valid one
        private bool ServerWillDisconnect(string response)
        {
            // A middle digit of 3, as in 431, means the server will close the connection.
            return response.Length > 1 && response[1] == '3';
        }
		#endregion

		#region High level requests / responses

		// UTF8ToDefault conversion implies quote argument to avoid command parse errors
		// response messages 210,211,409 exclude quoted arguments
		// http: internal double quotes are allowed since .net framework transparently converts quoted chars as %xx
		#region Common functions
		// Send a command
        private bool WriteCommand(string command)
        {
            try
            {
                log.trace("Command: {0}", command);
                DoOnStatusChange(Loc.GetString("FreeDBComms.SendingData"));
                // Appends the line terminator unless the caller already did, so a command is never
                // terminated twice.
                string line = command + (command.EndsWith(CrLf) ? "" : CrLf);
                // Commands are encoded with the current encoding. The byte count passed is the
                // character count of the line.
                socketStream.Write(curEncoding.GetBytes(line), 0, line.Length);
                return true;
            }
            catch (Exception e)
            {
                lastError = e.Message;
            }
			return false;
		}

		// add quotes if supported
		/// <summary>
		/// Add quotes around an argument (url/host/proxy...) if language protocol implies or supports it
		/// </summary>
		/// <param name="arg">Argument</param>
		/// <returns>Quoted argument if protocol supports it</returns>
		private string QuoteCommandArg(string arg)
		{
			string res = arg;
			// Quotes are added only when the argument has a space or tab. "My App" becomes "\"My
			// App\"", and backslashes and quotes inside it are escaped first.
			if (protocolLevel > 1)	// CDDB level 1 doesn't supported parameter quoting
			{
				bool needQuote = res.IndexOfAny(" \t".ToCharArray()) > -1;
				if (needQuote)
					res = String.Format("\"{0}\"", res.Replace(@"\", @"\\").Replace("\"", "\\\""));
			}
			return res;
		}
		#endregion

		// Disconnect from freedb, close socket
		private bool Quit()
		{
			DoOnStatusChange(Loc.GetString("FreeDBComms.Quitting"));
			// HTTP keeps no session, so there is nothing to tell the server.
			if (usingHTTP)
				return true;

			bool res = false;
			lastError = String.Empty;
			// "quit" is sent only when a stream is open. Without one the result is false with an
			// empty LastError.
			if (IsConnected)
				res = WriteCommand("quit");
			return res;
		}

		// Connect to freedb server
		// Must be called first, before Login to create the distant connection with freedb server
		private bool Connect(SiteEntry site)
		{
			bool res = false;
			lastError = String.Empty;
			bool isTcpClientCreated = false;

			try
			{
				// In HTTP mode no socket is opened. Each request is made later by
				// SubmitHttpRequest, so this only reports success.
				if (!usingHTTP)
				{
					// Drops any previous connection and resets the protocol level and encoding
					// before dialling.
					Disconnect();
					DoOnStatusChange(Loc.GetString("FreeDBComms.Connecting"));
                    // A null site falls back to the default CDDBP host and port.
                    TcpClient new_client = new TcpClient(site == null ? DefCDDBPSite.host : site.host,
                                                         site == null ? DefCDDBPSite.port : site.port);
					// Lets the error handler below tell a failed dial from a failure after the
					// socket exists.
					isTcpClientCreated = true;
					new_client.ReceiveTimeout = ReceiveTimeout * 1000;
					new_client.SendTimeout = SendTimeout * 1000;
					// The stream must be set before the greeting read, since ReadFromServer reads
					// from it.
					socketStream = new_client.GetStream();

					// server greeting
					freedbGreeting = ReadLine();
					res = IsResponseOK(freedbGreeting);
					// instance it
					if (res)
                        client = new_client;
					else
					{
						lastError = GetResponseCodeMessage(freedbGreeting);
						// Clears the stream and state set above. The client was not stored yet, so
						// no "quit" is sent.
						new_client.Close();
						socketStream = null;
						Disconnect();
					}
				}
				else
					res = true;
			}
			catch (Exception ex)
			{
				if (isTcpClientCreated)
					// inform client
					lastError = ex.Message;
				else
					lastError = String.Format(Loc.GetString("FreeDBComms.UnableToConnect"), ex.Message, Environment.NewLine);
			}

			return res;
		}

		/// <summary>
		/// Log in to an freedb.org mirror site server
		/// </summary>
		/// <param name="site">Site to contact</param>
		/// <param name="userID">email-like identifier as requested by freedb.org. Name@domain</param>
		/// <param name="appName">Application name</param>
		/// <param name="appVersion">Application version</param>
		/// <returns>True on success, false otherwise.</returns>
        /// <remarks>Call <see cref="LastError"/> to retrieve the error detail after a unsuccessful operation</remarks>
		public bool Login(SiteEntry site, string userID, string appName, string appVersion)
		{
            // In HTTP mode nothing goes out here: the hello is stored and sent with every later
            // request.
            bool res = false;
			lastError = String.Empty;

            // separate login and hostname from user id
            usingHTTP = site.IsHttp;
            string respUserName = String.Empty;
            string respHost = String.Empty;

            int posAt = userID.IndexOf('@');
            if (posAt > -1)
            {
                respUserName = userID.Substring(0, posAt);
                respHost = userID.Substring(posAt + 1);
            }
            else
            {
                respUserName = userID;
                respHost = Dns.GetHostName();
            }

            // build command
            if (usingHTTP)
            {
                // hello does not request a response via HTTP!
                httpSiteEntry = site;
                // Each part is URL-encoded and joined with '+', which stands for a space in the
                // query. This gives a line like "hello=me+host.net+App+1.0".
                httpHello = String.Format("hello={0}+{1}+{2}+{3}",              // basics
                                         QuoteCommandArg(EncodeHttpCommand(respUserName)), // email
                                         QuoteCommandArg(EncodeHttpCommand(respHost)),     // hostname
                                         QuoteCommandArg(EncodeHttpCommand(appName)),               // App name
                                         QuoteCommandArg(EncodeHttpCommand(appVersion))            // version
                                         );

                res = true;
            }
            else
            {
                // Connects only when no socket is open, so an existing connection is reused. If
                // the connection fails, no hello is sent.
                res = IsConnected || Connect(site);	// got to open first
                if (res)	// cddb hello command...
                {
                    DoOnStatusChange(Loc.GetString("FreeDBComms.Authenticating"));
                    string command = String.Format("cddb hello {0} {1} {2} {3}",	// basics
                                                   QuoteCommandArg(respUserName), // email
                                                   QuoteCommandArg(respHost),     // hostname
                                                   QuoteCommandArg(appName),          // App name
                                                   QuoteCommandArg(appVersion));      // version
                    res = WriteCommand(command);
                    string response = ReadLine();
                    // The reply code decides the result on its own; a failed write shows up as a
                    // missing or bad reply. 402 from hello is taken as logged in.
                    res = IsResponseOK(response) || GetResponseCode(response) == "402";  // irregularity: 402 implies login success
                    isLoggedIn = res;
                    if (!res)
                        lastError = GetResponseCodeMessage(response);
                }
            }
            return res;
		}

        // Build lines from response skipping 1st linesToSkip lines and the trailing '.'
        private string[] GetResponseLines(string response, int linesToSkip)
        {
            // Splitting on CR and LF separately leaves empty strings between them. Those are
            // dropped along with the lone "." terminator line.
            string[] res = response.Split(CrLf.ToCharArray());
            if (res.Length >= 1)
            {
                ArrayList AllLines = new ArrayList();
                int lineCount = 0;
                foreach (string line in res)
                {
                    // Only non-empty lines count toward linesToSkip. With 1, the status line of an
                    // HTTP reply is skipped.
                    if (line.Length > 0 && line != FreeDBComms.Dot)
                    {
                        lineCount++;
                        if (lineCount <= linesToSkip)
                            continue;
                        AllLines.Add(line);
                    }
                }
                return (string[])AllLines.ToArray(typeof(string));
            }
            return null;
        }
        // Read response lines from the distant server
		// This function is used for categories and sites list
		// Reads lines up to EOL + '.' + EOL
		private string[] GetResponseLines()
		{
			// On CDDBP the status line has already been read, so only the body up to the
			// terminator is read here.
			string response = ReadFromServer(CDDBTerminator);
            return (GetResponseLines(response, 0));
		}
		/// <summary>
		/// Request genre categories from freedb.org mirror site
		/// </summary>
		/// <returns>The list of expected categories, as stored on server, null on failure</returns>
        /// <remarks>Call <see cref="LastError"/> to retrieve the error detail after a unsuccessful operation</remarks>
        public string[] GetGenreCategories()
        {
            if (usingHTTP) // HTTP: send HTTP request over current connection
            {
                string query = String.Format("cmd=cddb+lscat&{0}", GetHttpLoginString());
                string response = SubmitHttpRequest(query);
                // An empty reply means the request failed. It is checked first so the error
                // message comes from LastError.
                bool responseIsOk = response.Length > 0 && IsResponseOK(response);

                if (responseIsOk)
                    return GetResponseLines(response, 1);
                else
                    lastError = GetResponseCodeMessage(response);
            }
            else  // CDDB: need to login first, then send freedb command
            {
                // On CDDBP the server needs a successful hello before any command. Without it the
                // call fails locally.
                if (isLoggedIn)
                {
                    DoOnStatusChange(Loc.GetString("FreeDBComms.RetrievingCats"));
                    bool res = WriteCommand("cddb lscat");
                    if (res)
                    {
                        string response = ReadLine();
                        res = IsResponseOK(response);
                        if (res)
                            return GetResponseLines();
                        else
                            lastError = GetResponseCodeMessage(response);
                    }
                }
                else
                    lastError = Loc.GetString("FreeDBComms.ErrNotLoggedIn");
            }

            return null;
        }
        // http: submit url request and returns formatted response
        private string SubmitHttpRequest(string query)
        {
            string res = String.Empty;
            DoOnStatusChange(Loc.GetString("FreeDBComms.SubmittingHTTPReq"));
            log.trace("Submitting HTTP request");

            // The site's address field is the script path. Default site:
            // "/~cddb/cddb.cgi?cmd=...".
            string url = String.Format("{0}?{1}", httpSiteEntry.address, query);
            string httpQuery = MiscFunc.FormatURI("http", httpSiteEntry.host, httpSiteEntry.port, url);
            // The second argument marks the URI as already escaped, so the hand-encoded query is
            // sent as built.
            Uri uri = new Uri(httpQuery, true);
            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(uri);

            // Set request parameters
            httpRequest.Timeout = sendTimeout == 0 ? System.Threading.Timeout.Infinite : sendTimeout * 1000;
            if (httpProxyRequiresAuth)
            {
                string[] loginAry = httpProxyUserName.Split('\\');
                if (loginAry.Length > 1)    // with DOMAIN
                    httpRequest.Proxy.Credentials = new NetworkCredential(loginAry[1], httpProxyPassword, loginAry[0]);
                else    // login with no specifc domain
                    httpRequest.Proxy.Credentials = new NetworkCredential(httpProxyUserName, httpProxyPassword);
            }

            // receive stream data
            HttpWebResponse httpResponse;
            try
            {
                httpResponse = (HttpWebResponse)httpRequest.GetResponse();
            }
            catch (WebException ex)
            {
                lastError = ex.Message;
                return res;
            }
            try
            {
                Stream s = httpResponse.GetResponseStream();
                try
                {
                    // Read bytes from stream with a 102-bytes-granularity buffer
                    byte[] result = null;
                    // The reply is read in 102-byte chunks into an array that grows with each
                    // read.
                    byte[] buffer = new byte[102];
                    int bytesRead = 0;

                    // Concatenate bytes
                    while ((bytesRead = s.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        int oldLen = result == null ? 0 : result.Length;
                        int newLength = oldLen + bytesRead;
                        byte[] tempRes = new Byte[newLength];
                        // add new bytes
                        if (result != null)
                            Array.Copy(result, 0, tempRes, 0, oldLen);              // write previous result in new array
                        // Copies only the bytesRead bytes of this read, so leftovers from earlier
                        // chunks are never appended.
                        Array.Copy(buffer, 0, tempRes, oldLen, newLength - oldLen); // concatenate new bytes
                        result = tempRes;
                        Array.Clear(buffer, 0, buffer.Length);  // clear buffer
                    }
                    // An empty body leaves the result as an empty string, which callers treat as a
                    // failure.
                    if (result != null)
                        res = ConvertInput(result, 0, result.Length);
                }
                catch (Exception ex)
                {
                    lastError = ex.Message;
                }
                finally
                {
                    try
                    {
                        s.Close();
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            finally
            {
                try
                {
                    httpResponse.Close();
                }
                catch (Exception)
                {
                }
            }
            DoOnStatusChange(res);
            log.trace(res);
            return res;
        }
        // Retrieves the list of freedb.org mirror sites from freedb.org database as string
        private string[] GetSitesList()
        {
            // HTTP sends the stored hello and proto with every request, since there is no session.
            if (usingHTTP)	// HTTP: send HTTP request over current connection
            {
                string query = String.Format("cmd=sites&{0}", GetHttpLoginString());
                string response = SubmitHttpRequest(query);
                bool responseIsOk = response.Length > 0 && IsResponseOK(response);

                if (responseIsOk)
                    return GetResponseLines(response, 1);
                else
                    lastError = GetResponseCodeMessage(response);
            }
            else  // CDDB: need to login first, then send freedb command
            {
                if (isLoggedIn)
                {
                    DoOnStatusChange(Loc.GetString("FreeDBComms.RetrievingSites"));
                    // On CDDBP the "sites" reply is one status line followed by a dot-terminated
                    // list.
                    bool res = WriteCommand("sites");
                    if (res)
                    {
                        string response = ReadLine();
                        res = IsResponseOK(response);
                        if (res)
                            return GetResponseLines();
                        else
                            lastError = GetResponseCodeMessage(response);
                    }
                }
                else
                    lastError = Loc.GetString("FreeDBComms.ErrNotLoggedIn");
            }

            return null;
        }

        // Translates sites list as one-string entries to an array of decomposed site entries
        public SiteEntry[] GetSites()
		{
			string[] response = GetSitesList();
			if (response != null)
			{
				ArrayList GoodSiteEntries = new ArrayList();
				foreach (string strSite in response)
				{
					// Lines are parsed with the level in effect now, which decides where the port
					// is read from. Lines that cannot be parsed are dropped, so the result may be
					// shorter than the list.
					SiteEntry site = SiteEntry.FromString(strSite, protocolLevel);
					if (site != null)
						GoodSiteEntries.Add(site);
				}
				return (SiteEntry[])GoodSiteEntries.ToArray(typeof(SiteEntry));
			}
			return null;
		}
        // Peer function of CDDB 'proto'
        // Returns the supported protocol level by both client and server
        /// <summary>
        /// Obtains the supported protocol level
        /// </summary>
        /// <param name="curLevel">Returns the protocol level supported by both client and server</param>
        /// <param name="supportedLevel">Max protocol level supported by the server</param>
        /// <returns>True if both parameters are valid, false if an error occurred</returns>
        /// <remarks>Call <see cref="LastError"/> to retrieve the error detail after a unsuccessful operation</remarks>
        public bool GetProtoLevel(out int curLevel, out int supportedLevel)
        {
            bool res = false;
            if (usingHTTP)
            {
                // HTTP cannot ask the server, so it reports the level last set with SetProtoLevel,
                // or 1 by default.
                curLevel = supportedLevel = this.protocolLevel;
                res = true;
            }
            else
            {
                // Both values default to 1 and stay that way whenever parsing fails.
                curLevel = supportedLevel = 1;
                if (isLoggedIn)
                {
                    DoOnStatusChange(Loc.GetString("FreeDBComms.ObtainingProtoLevel"));
                    res = WriteCommand("proto");
                    if (res)
                    {
                        string response = ReadLine();
                        res = IsResponseOK(response);
                        if (res)
                        {
                            string cur = "current ";
                            // Parses a reply like "200 CDDB protocol level: current 5, supported
                            // 6": the text between "current " and the comma gives 5, the text
                            // after "supported " gives 6.
                            int i = response.IndexOf(cur);
                            if (i > 0)
                            {
                                i += cur.Length;
                                int j = response.IndexOf(",", i);
                                if (j > 0)
                                {
                                    string levstr = response.Substring(i, j - i);
                                    curLevel = MiscFunc.Str2IntDef(levstr, curLevel); // set default on failure
                                    this.protocolLevel = curLevel;      // memorize for this instance
                                    // Outgoing commands are encoded with the default code page
                                    // only above level 6. At 6 and below they stay ASCII.
                                    curEncoding = this.protocolLevel > 6 ? Encoding.Default : Encoding.ASCII;   // memorize for this instance
                                    string supp = "supported ";
                                    int k = response.IndexOf(supp, j);
                                    if (k > 0)
                                    {
                                        k += supp.Length;
                                        string supplevstr = response.Substring(k, response.Length - k);
                                        supportedLevel = MiscFunc.Str2IntDef(supplevstr, supportedLevel);
                                        // True only when both levels were found. A reply lacking
                                        // "supported " yields false even though the current level
                                        // was stored.
                                        res = true;
                                        // supported level is not memorized, since cddb 'proto' does not alter it
                                    }
                                }
                            }
                        }
                        else
                            lastError = GetResponseCodeMessage(response);
                    }
                }
                else
                    lastError = Loc.GetString("FreeDBComms.ErrNotLoggedIn");
            }
            return res;
        }

        // Set protocol level
        /// <summary>
        /// Sets the protocol level for this instance
        /// </summary>
        /// <param name="proto">Level to set</param>
        /// <returns>The actual level set. If an error occurred, returns the 'current' protocol level</returns>
        /// <remarks>Call <see cref="LastError"/> to retrieve the error detail after a unsuccessful operation</remarks>
		public int SetProtoLevel(int proto)
		{
            int curLevel = 1;
            if (usingHTTP)
            {
                // HTTP only stores the level; it is added to every later request. No check against
                // the server is possible.
                this.httpProto = String.Format("proto={0}", proto);
                this.protocolLevel = proto;
                curLevel = proto;
            }
            else
            {
                int supportedLevel = 1;
                // The server's supported level is fetched first, so a level above it is refused
                // without being sent.
                if (GetProtoLevel(out curLevel, out supportedLevel))
                {
                    if (proto <= supportedLevel)
                    {
                        DoOnStatusChange(Loc.GetString("FreeDBComms.ChangingProtoLevel"));
                        bool res = WriteCommand("proto " + proto);
                        if (res)
                        {
                            string response = ReadLine();
                            // 502 also counts as success, to cover sending the level already in
                            // effect.
                            res = IsResponseOK(response) || GetResponseCode(response) == "502";    // 502: Irregularity: (repeated proto cmd)
                            if (res)
                            {
                                curLevel = proto;
                                this.protocolLevel = curLevel;      // memorize for this instance
                                curEncoding = this.protocolLevel > 6 ? Encoding.Default : Encoding.ASCII;   // memorize for this instance
                            }
                            else
                                lastError = GetResponseCodeMessage(response);
                        }
                    }
                    else
                        lastError = Loc.GetString("FreeDBComms.ErrInvalidProtoLevel");
                }
            }
            // On failure this is the current level found by GetProtoLevel, or 1 if even that
            // failed.
            return curLevel;
        }
        #endregion

        #region HTTP specific functions
        private string EncodeHttpCommand(string command)
        {
            // URL-encodes with the current command encoding, so non-ASCII text is encoded with the
            // default code page only above level 6.
            return HttpUtility.UrlEncode(command, curEncoding);
        }

        // Builds the cmd part depending of operation mode (HTTP or CDDB)
        private string GetHttpLoginString()
        {
            // Every HTTP request needs the hello. The proto part is added only after SetProtoLevel
            // has been called in HTTP mode.
            string res = httpHello;
            if (httpProto.Length > 0)
                res += "&" + httpProto;
            return res;
        }
		#endregion

		/// <summary>
		/// Makes a query to freedb
		/// </summary>
        /// <param name="support">Provides the <see cref="FreeDBSupport.CDDBQuery"/> query</param>
        /// <returns>Disk entries found if any</returns>
        /// <remarks>Call <see cref="LastError"/> to retrieve the error detail after a unsuccessful operation</remarks>
        internal DiskEntry[] QueryDisk(FreeDBSupport support)
        {
            if (usingHTTP)
            {
                // The whole "cddb query ..." text goes as one URL-encoded cmd value, with spaces
                // turned into '+'.
                string query = String.Format("cmd={0}&{1}", EncodeHttpCommand(support.CDDBQuery), GetHttpLoginString());
                string response = SubmitHttpRequest(query);
                // 202 "no match" is below 300 but is treated as a failure here, so the result is
                // null.
                bool responseIsOk = response.Length > 0 && IsResponseOK(response) && GetResponseCode(response) != "202";
                if (responseIsOk)
                {
                    if (GetResponseCode(response) == "200")
                    {
                        // 200 means a single exact match on the status line itself. Removing the
                        // code and its space leaves "category discid title".
                        response = response.Remove(0, 4);     // Skip resp code
                        return new DiskEntry[] { DiskEntry.FromString(response) };
                    }
                    else if (GetResponseCode(response) == "211" || GetResponseCode(response) == "210")
                    {
                        string[] lines = GetResponseLines(response, 1);
                        return BuildQueryDiskEntries(lines);
                    }
                    else
                        lastError = Loc.GetString("FreeDBComms.ErrInvalidResponseCode");
                }
                else
                    lastError = GetResponseCodeMessage(response);

            }
            else    // direct communication with the cddbp server
            {
                if (isLoggedIn)
                {
                    DoOnStatusChange(Loc.GetString("FreeDBComms.QueryingDisk"));
                    bool res = WriteCommand(support.CDDBQuery);
                    if (res)
                    {
                        string response = ReadLine();
                        res = IsResponseOK(response) && GetResponseCode(response) != "202";
                        if (res)
                        {
                            if (GetResponseCode(response) == "200")
                            {
                                // As on HTTP: the single match follows the code on the same line.
                                response = response.Remove(0, 4);     // Skip resp code
                                return new DiskEntry[] { DiskEntry.FromString(response) };
                            }
                            else if (GetResponseCode(response) == "211" || GetResponseCode(response) == "210")
                            {
                                // The match list is read up to the dot terminator after the status
                                // line.
                                string[] lines = GetResponseLines();
                                return BuildQueryDiskEntries(lines);
                            }
                            else
                                lastError = Loc.GetString("FreeDBComms.ErrInvalidResponseCode");
                        }
                        else
                            lastError = GetResponseCodeMessage(response);
                    }
                }
                else
                    lastError = Loc.GetString("FreeDBComms.ErrNotLoggedIn");
            }
            return null;
        }
        // Converts this set of response lines to an array of disks entries
        private DiskEntry[] BuildQueryDiskEntries(string[] responseLines)
        {
            // Null input, from a failed read, gives null. An empty list gives an empty array.
            if(responseLines != null)
            {
                ArrayList diskEntryLines = new ArrayList();
                // discard invalid lines
                foreach (string line in responseLines)
                {
                    string[] entries = line.Split(' ');
                    // Skips lines that DiskEntry.FromString would reject anyway, so only full
                    // "category discid title" lines remain.
                    if (entries.Length >= 3)
                    {
                        DiskEntry entry = DiskEntry.FromString(line);
                        if (entry != null)
                            diskEntryLines.Add(entry);
                    }
                }
                return (DiskEntry[])diskEntryLines.ToArray(typeof(DiskEntry));
            }
            return null;
        }

        /// <summary>
        /// Return disk entry from category and disk id
        /// </summary>
        /// <param name="category">Category</param>
        /// <param name="diskID">Category relative disk id</param>
        /// <returns>Matching disk entry on success, null on error</returns>
        /// <remarks>Call <see cref="LastError"/> to retrieve the error detail after a unsuccessful operation</remarks>
        public XmcdEntry GetDiskData(string category, string diskID)
        {
            XmcdEntry diskData = null;
            bool res = false;

            if (usingHTTP)
            {
                string query = String.Format("cmd=cddb+read+{0}+{1}&{2}", EncodeHttpCommand(category), EncodeHttpCommand(diskID), GetHttpLoginString());
                string response = SubmitHttpRequest(query);
                res = response.Length > 0 && IsResponseOK(response);
                if (res)
                {
                    // The HTTP reply starts with its status line. Everything after the first CRLF
                    // is the entry text.
                    int i = response.IndexOf(CrLf);
                    if (i > -1)
                    {
                        response = response.Remove(0, i + 2);
                        // The dot terminator is removed so the entry parser sees only the entry
                        // lines.
                        if (response.EndsWith(CDDBTerminator))
                            response = response.Remove(response.Length - CDDBTerminator.Length, CDDBTerminator.Length);

                        diskData = new XmcdEntry();
                        // The category is taken from the request, not from the reply, and is
                        // stored before parsing.
                        diskData.FreeDbCategory = category;
                        res = diskData.ReadFromString(response);
                    }
                    // Also covers a reply with no CRLF, which gives a parse error rather than a
                    // server message.
                    if (!res)
                        lastError = Loc.GetString("FreeDBComms.ErrParsingEntry");
                }
                else
                    lastError = GetResponseCodeMessage(response);
            }
            else  // CDDB: need to login first, then send freedb command
            {
                if (isLoggedIn)
                {
                    DoOnStatusChange(Loc.GetString("FreeDBComms.QueryingDiskInfo"));
                    // Only the category is quoted. The disc id is sent as given.
                    string command = String.Format("cddb read {0} {1}", QuoteCommandArg(category), diskID);
                    res = WriteCommand(command);
                    if (res)
                    {
                        string response = ReadLine();
                        res = IsResponseOK(response);
                        if (res)
                        {
                            // The entry body follows the status line and ends with the dot
                            // terminator, which is removed below.
                            string diskText = ReadFromServer(CDDBTerminator);
                            if (diskText.EndsWith(CDDBTerminator))
                                diskText = diskText.Remove(diskText.Length - CDDBTerminator.Length, CDDBTerminator.Length);

                            diskData = new XmcdEntry();
                            // set category manually here
                            diskData.FreeDbCategory = category;    // stores bad category if any!

                            res = diskData.ReadFromString(diskText);
                            if (!res)
                                lastError = Loc.GetString("FreeDBComms.ErrParsingEntry");
                        }
                        else
                            lastError = GetResponseCodeMessage(response);
                    }
                }
                else
                    lastError = Loc.GetString("FreeDBComms.ErrNotLoggedIn");

            }
            // A partly parsed entry is discarded: the caller gets either a full entry or null.
            if (res)
                return diskData;
            else
                return null;
        }
    }
}
