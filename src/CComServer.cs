/*
 * Keeps one TCP connection to a console server on localhost and moves plain text over it. The
 * constructor connects at once, retrying for about ten seconds, so the port in Program.m_Config
 * must be set before an instance is made. SendText and ReceiveText write and read ASCII text
 * through the single NetworkStream. SendExpect and SendExpectOr build on them: they send a
 * command, then gather replies until an expected substring appears. Every I/O failure goes through
 * GenericError, which logs the problem and closes both the client and the stream.
 */
using System;
using System.Net.Sockets;
using System.Text;


namespace WatchDog
{
    //-------------------------
    // COM communication class
    //-------------------------

    public class CComServer
    {
        #region VARS

        // protected Vars
        //
        private TcpClient NwClient = null;
        /// <summary>
        /// Stays null until Connect succeeds; SendText and ReceiveText use it only after
        /// CheckIfConnected has passed.
        /// </summary>
        private NetworkStream NwStream = null;

        #endregion


        #region CTorDTor

        


        //-----------------------
        // Constructor
        //-----------------------

        public CComServer()
        {
            // One TcpClient is created here, and every attempt in Connect reuses it.
            NwClient = new TcpClient();
            // Blocks the caller for up to about ten seconds if the server never accepts. The
            // result is not kept, so the connection state is known only through IsConnected.
            Connect();
        }


        //-----------------------
        // Destructor
        //-----------------------

        ~CComServer()
        {
            // Runs on the finalizer thread. Close failures are logged instead of rethrown, because
            // an exception escaping a finalizer ends the process.
            try
            {
                if (NwClient != null)
                    NwClient.Close();

                if (NwStream != null)
                    NwStream.Dispose();
            }
            catch (Exception ex)
            {
                Program.m_Log.Add(0, "FAIL " + ex.Message);
            }
        }


        //-----------------------
        // Connect
        //-----------------------

        public bool Connect()
        {
            // Config.m_iConsolePort from \userdoc\confs.ini
            // Server should be running on localhost

            // no more tries
            int iCountdown = 10;
            // The port comes from the global Program.m_Config; UpdateConsolePort must have run on
            // it first.
            Program.m_Log.Add(5, "Connecting to server on port " + Program.m_Config.m_iConsolePort.ToString());
            while (iCountdown > 0)
            {
                try
                {
                    // The stream is taken only after Connect returns, so a failed attempt never
                    // sets NwStream.
                    NwClient.Connect("localhost", Program.m_Config.m_iConsolePort);
                    NwStream = NwClient.GetStream();

                    return true;
                }
                catch (SocketException ex)
                {
                    // if connection refused try again
                    if (ex.SocketErrorCode == SocketError.ConnectionRefused)
                    {
                        // the server may not be listening yet
                    }
                    else
                    {
                        // Errors other than a refusal are logged on each attempt, but they are
                        // still retried until the countdown ends.
                        Program.m_Log.Add(0, "FAIL: connect to server, timeout");
                    }
                }
                catch (Exception ex)
                {
                    Program.m_Log.Add(0, "FAIL: connect to server, " + ex.Message);
                }

                // Every failed attempt, refused or not, uses up the countdown.
                iCountdown--;
                // Pumping messages keeps the window responsive between tries. With 10 failed
                // attempts and a 1000 ms sleep, Connect gives up after about 10 seconds.
                System.Windows.Forms.Application.DoEvents();
                System.Threading.Thread.Sleep(1000);
            }

            // Reached only after the tenth failed attempt.
            return false;
        }


        //-----------------------
        // Disconnect
        //-----------------------

        public void Disconnect()
        {
            // Close failures are logged and not rethrown, so Disconnect itself does not throw for
            // them.
            Program.m_Log.Add(5, "Closing connection to server");
            try
            {
                if (NwClient != null)
                    NwClient.Close();

                if (NwStream != null)
                    NwStream.Dispose();
            }
            catch (Exception ex)
            {
                Program.m_Log.Add(0, "FAIL: closing connection to server, " + ex.Message);
            }
        }



        //-----------------------
        // IsConnected
        //-----------------------
        public bool IsConnected()
        {
            // TcpClient.Connected reflects the socket state as of the last I/O operation. A peer
            // that has gone away can still read as connected until a send or receive fails.
            if (NwClient.Connected)
                return true;

            return false;
        }


        #endregion


        #region Local

        //-----------------------
        // Local CheckifConnected
        //-----------------------
        private bool CheckIfConnected()
        {
            if (NwClient.Connected)
                return true;

            // Logged at level 9 because this check runs before every send and receive.
            Program.m_Log.Add(9, "CheckIfConnected: TCP Client Not connected");
            return false;
        }


        //---------------------------
        // Local GenericError
        //---------------------------
        private void GenericError(string sErr = null)
        {
            // Every failing send, receive and wait ends here. So one error closes the whole
            // connection, not just the failed operation.
            Program.m_Log.Add(0, "Connection to server, generic error called " + (String.IsNullOrEmpty(sErr) ? "" : "[" + sErr + "]"));

            try
            {
                NwClient.Close();
                NwStream.Dispose();
            }
            catch (Exception ex)
            {
                Program.m_Log.Add(0, "FAIL: Connection to server, " + ex.Message);
            }

        }

        #endregion


        #region Receive

        //-----------------------
        // WaitForData
        //-----------------------

        public bool WaitForData(int Retries, int MillisecondsBetweenRetries, bool bNoErrors = false)
        {
            // Returns true as soon as at least one byte can be read. It returns false on a closed
            // connection, a socket error, or when the retries run out. The total wait is about
            // Retries times MillisecondsBetweenRetries: 5 retries of 200 ms give roughly one
            // second.
            if (!CheckIfConnected())
                return false;

            // set timeout
            NwClient.ReceiveTimeout = MillisecondsBetweenRetries;

            while (Retries > 0)
            {
                try
                {
                    // A Poll with a 1 microsecond timeout is a non-blocking readability check.
                    if (NwClient.Client.Poll(1, SelectMode.SelectRead))
                    {
                        // Select OK too. Becomes true implicitly not only when there are data but too when connection is closed.
                        // So check these together
                        if (NwClient.Client.Receive(new byte[1], SocketFlags.Peek) == 0)
                        {
                            // connection error let's set retries to -1
                            Retries = -1;
                            // With bNoErrors set, the connection is left open, so a caller can
                            // probe for data without closing the link.
                            if (!bNoErrors)
                                GenericError();
                            return false;
                        }

                        // no error and data let's send "true"
                        return true;
                    }
                    else
                    {
                        // wait
                        System.Threading.Thread.Sleep(MillisecondsBetweenRetries);
                        // Pumping messages after each sleep keeps the window responsive during the
                        // wait.
                        System.Windows.Forms.Application.DoEvents();

                        // decrease retries
                        Retries--;
                    }
                }
                // SocketException	to Client.Poll
                // SocketException	to Client.Receive
                catch (SocketException ex)
                {
                    if (!bNoErrors)
                        GenericError(ex.Message);
                    return false;
                }
            }

            // let's behave, else cause error
            if (!bNoErrors)
                GenericError();

            return false;
        }

        #endregion


        #region Send

        //-----------------------
        // SendText
        //-----------------------

        public bool SendText(string Text, int WriteTimeout = -1)
        {
            // The text is encoded as ASCII, so characters outside 0-127 are sent as '?'. A
            // WriteTimeout of -1 means no timeout; SendExpect passes 10000 ms.
            byte[] SendBuffer;

            // Check connection
            if (!CheckIfConnected())
                return false;			// Not connected


            // Timeout
            NwStream.WriteTimeout = WriteTimeout;

            try
            {
                SendBuffer = System.Text.Encoding.ASCII.GetBytes(Text);
                NwStream.Write(SendBuffer, 0, SendBuffer.Length);

                // Newlines are written as a literal \n so that each send fits on one log line.
                Program.m_Log.Add(9, "Sent: "+Text.Replace("\n","\\n"));

                return true;
            }
            catch (System.IO.IOException ex)
            {
                // A failed or timed-out write surfaces as an IOException.
                GenericError(ex.Message);
                return false;
            }
        }

        #endregion


        #region Receive

        //-----------------------
        // ReceiveText
        //-----------------------

        public string ReceiveText(int ReadTimeOut = 1000)
        {
            // One Read returns at most 2048 bytes, so a longer reply arrives over several calls,
            // which SendExpect joins.
            byte[] RecBuffer = new byte[2048];

            // Check connection
            if (!CheckIfConnected())
                return null;			// Not connected


            try
            {
                // Timeout
                NwStream.ReadTimeout = ReadTimeOut;

                System.Windows.Forms.Application.DoEvents();
                // Read blocks until data arrives, the peer closes, or ReadTimeOut elapses. A
                // timeout throws IOException, which the catch below handles by closing the
                // connection. ReceiveText therefore returns either a non-empty string or null.
                int iBytesRead = NwStream.Read(RecBuffer, 0, RecBuffer.Length);

                if (iBytesRead > 0)
                    return System.Text.Encoding.ASCII.GetString(RecBuffer).Substring(0, iBytesRead);
            }
            catch (System.IO.IOException ex)
            {
                GenericError(ex.Message);
                return null;
            }
            catch (Exception ex)
            {
                GenericError(ex.Message);
                return null;
            }

            // return nodata available to be read
            GenericError();
            return null;
        }

        #endregion


        #region SendExpect

        //---------------------------
        // SendExpect AND NOT OR
        //---------------------------

        public bool SendExpect(string sCommand, string sRetExpected, int iSecsToWait = 20)
        {
            // sData collects every reply since the send, so an expected string split across two
            // reads still matches.
            string sData = "";

            // Check connection
            if (!IsConnected())
            {
                Program.m_Log.Add(0, "FAIL: SendExpect, Not connected to server");
                return false;
            }

            SendText(sCommand, 10000);

            // return values appear async to the command so let's access
            // the succeful retval several times
            int iReadsLeft = iSecsToWait;


            while (iReadsLeft > 1)
            {
                // Each read waits up to iSecsToWait seconds; with the default of 20, that is 20000
                // ms per read.
                string sReply = ReceiveText(iSecsToWait * 1000);
                // A null reply means not connected, a timeout, a closed peer or an error, and it
                // ends the wait with false.
                if (sReply == null)
                    return false;

                if (sReply == "")
                    iReadsLeft--;
                else
                {
                    sData += sReply;
                    if (sData.Contains(sRetExpected))
                        return true;
                }

                // Logged after each reply that does not yet contain the expected text.
                Program.m_Log.Add(1, "Waiting for: \"" + sRetExpected + "\"");
            }

            Program.m_Log.Add(0, "FAIL: sending command.");
            return false;
        }


        //---------------------------
        // SendExpect OR
        //---------------------------
        public bool SendExpectOr(string sCommand, string sRetExpect1, string sRetExpect2, int iSecsToWait = 20)
        {
            string sData = "";

            // Check connection
            if (!IsConnected())
            {
                Program.m_Log.Add(0, "FAIL: SendExpectOr, Not connected to server");
                return false;
            }

            // return values appear async to the command so let's access
            // the succeful retval several times
            int iReadsLeft = iSecsToWait;

            SendText(sCommand, 10000);

            while (iReadsLeft > 1)
            {
                // Unlike SendExpect, each read here waits a fixed 10000 ms, whatever iSecsToWait
                // is.
                string sReply = ReceiveText(10000);
                if (sReply == null)
                    return false;

                if (sReply == "")
                    iReadsLeft--;
                else
                {
                    sData += sReply;

                    // Either expected string, anywhere in the collected replies, is enough to
                    // succeed.
                    if (sData.Contains(sRetExpect1) || sData.Contains(sRetExpect2))
                        return true;
                }

                Program.m_Log.Add(1, "Waiting for: \"" + sRetExpect1 + "\" or \"" + sRetExpect2 + "\"");
            }

            Program.m_Log.Add(0, "FAIL: sending command.");
            return false;
        }

        #endregion


    }


}
