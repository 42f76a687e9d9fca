using System;
using System.IO;

using System.Text;

namespace pseutil
{
    /// <summary>
    /// Summary description for Logger.
    /// </summary>
    public class Logger: IDisposable
    {
        private string filename;
        private string debugfilename;
        private string logdir;
        DateTime StartTime;

        public Logger()
        {
            filename = "error.log";
            debugfilename = "debug.log"; 
            logdir = "";
        }

		#region Properties
        /// <summary>
		/// Set or gives the logdirectory
		/// </summary>
        public string LogDir 
        {
            get 
            {
                return logdir;
            }
            set 
            {
                logdir = value;
            }
        }
		#endregion

        /// <summary>
		/// Writes a log
		/// </summary>
        /// <param name="fn">
        /// Path to the log file
        /// </param>
        /// <param name="message">
        /// Incoming message
        /// </param>
        public void WriteLog(string fn, string message)
        {
            string lf;

            // An empty log directory means the file name is used as given, relative to the current
            // directory.
            if (logdir == "") 
            {
                lf = fn;
            }
            else 
            {
                // Plain concatenation, not Path.Combine: LogDir must end with a path separator or
                // the name is glued onto the last folder name.
                lf = logdir + fn;                
            }
            
            /// add codec   
            Encoding codec = Encoding.GetEncoding(1251);
            // Opens in append mode and closes after every message, so each entry reaches disk at
            // once and no handle stays open between calls.
            StreamWriter sw = new StreamWriter(lf, true, codec);
            sw.WriteLine(message);
            sw.Flush();
            sw.Close();                       
        }

        /// <summary>
		/// Pog class public method for logging errors  
		/// Error file name - error.log
		/// </summary>
		/// <param name="Code"> Error code</param>
		/// <param name="ex"> error message</param>   
        public void LogError(int Code, string ex)
		{
            // Entry format: date with slashes and backslashes turned into dashes, long time, code,
            // then text, e.g. "05-03-2024 14:07:09 3001 Could not find file".
            string m; //message 
            string tmp;

            /// get datetime
            tmp = DateTime.Now.ToShortDateString().Replace( "/", "-").Replace("\\", "-");          
            tmp = tmp + " " + DateTime.Now.ToLongTimeString();
                        
            m = tmp + " " + Convert.ToString(Code);
            m = m + " " + ex;

            // Errors always go to error.log under LogDir; debug and timing entries go to
            // debug.log.
            WriteLog(filename, m);
        }

        /// <summary>
        /// Pog class public method for logging errors  
		/// Error file name - error.log
        /// </summary>
        /// <param name="Code"> Error code</param>
        /// <param name="ex"> error message</param>   
        public void LogError(int Code, Exception ex)
		{
            string m; //message 
            string tmp;

            /// get datetime
            tmp = DateTime.Now.ToShortDateString().Replace( "/", "-").Replace("\\", "-");          
            tmp = tmp + " " + DateTime.Now.ToLongTimeString();
                        
            m = tmp + " " + Convert.ToString(Code);
            // Only the exception message is kept; the stack trace and inner exceptions are
            // dropped.
            m = m + " " + ex.Message;

            WriteLog(filename, m);           
        }

		/// <summary>
		/// Writes a debug log message 
		/// </summary>
		/// <param name="Code">
		/// Error code
		/// </param>
		/// <param name="ex">
		/// Error message body
		/// </param>
		public void DebugLog(int Code, string ex)
		{
            string m; //message 
            string tmp;

            /// get datetime
            tmp = DateTime.Now.ToShortDateString().Replace( "/", "-").Replace("\\", "-");          
            tmp = tmp + " " + DateTime.Now.ToLongTimeString();
                        
            m = tmp + " " + Convert.ToString(Code);
            m = m + " " + ex;

            WriteLog(debugfilename, m);
		}

		/// <summary>
		/// Log execution time of the part of a program
		/// </summary>
		/// <param name="message">
		/// Additional information string
		/// </param>
		public void LogExecTime(string message) 
		{			
			// If SetStartTime was never called, StartTime is DateTime.MinValue and the elapsed
			// time is measured from year one.
			TimeSpan timeElapsed = DateTime.Now.Subtract(StartTime);
			// Days are left out, so a span over 24 hours wraps: 26h 3m 4s 5ms prints as "2:3:4.5".
			// Fields are not zero-padded.
			string execTime = String.Format("{0}:{1}:{2}.{3}", timeElapsed.Hours,
                                                               timeElapsed.Minutes,
                                                               timeElapsed.Seconds,
                                                               timeElapsed.Milliseconds);

            string dt = DateTime.Now.ToShortDateString().Replace( "/", "-").Replace("\\", "-");          
            dt = dt + " " + DateTime.Now.ToLongTimeString();

			string m = String.Format("{0} {1} Execution time: {2}", dt, message, execTime);
			WriteLog(debugfilename, m);		
            
			
		}

		/// <summary>
		/// Set start time to calc execution time
		/// </summary>
		public void SetStartTime() 
		{
			StartTime = DateTime.Now;
		}

        #region Utility Function 

        /// <summary>
        /// Converts number to string and returns it 
        /// </summary>
        /// <param name="num">
        /// Number of the month
        /// </param>
        /// <returns>
        /// String containing the name of the month
        /// </returns>
        public static string NumToMonth(int num)
        {
            // Any number outside 1..12 returns null.
            string month = null;

            switch (num) 
            {
                case 1:
                    month = "Январь";
                    break;
                case 2:
                    month = "Февраль";
                    break;
                case 3:
                    month = "Март";
                    break;
                case 4:
                    month = "Апрель";
                    break;
                case 5:
                    month = "Май";
                    break;
                case 6:
                    month = "Июнь";
                    break;
                case 7:
                    month = "Июль";
                    break;
                case 8:
                    month = "Август";
                    break;
                case 9:
                    month = "Сентябрь";
                    break;
                case 10:
                    month = "Октябрь";
                    break;
                case 11:
                    month = "Ноябрь";
                    break;
                case 12:
                    month = "Декабрь";
                    break;

                default:
                    break;
            }

            return month;
        }
        #endregion

        /// <summary>
        /// Holds no unmanaged resources; the Dispose pattern is kept only so a derived class can
        /// add cleanup.
        /// </summary>
        protected virtual void Dispose(bool b)
        {
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
