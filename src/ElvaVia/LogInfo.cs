/*
 * Builds a single log record whose time and sender text are fixed when it is constructed. Most
 * overloads chain to the sender-and-title constructor, then fill level, details, error text and
 * error code from their arguments. Failures are kept apart from details: exception text and
 * ERROR-level text go to errorString with a fixed negative code, and a negative errorCode has its
 * text looked up through Log.GetErrorString.
 */
using System;

namespace ElvaVia
{
    /// <summary>
    /// log information entity
    /// </summary>
    public class LogInfo
    {
        public string time;
        public string title;
        public string sender;    
        public string details;
        public string errorString;
        public LogLevel logLevel;
        public int errorCode;


        /// <summary>
        /// basic constructor
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="title"></param>
        public LogInfo(object sender, string title)
        {
            // Time of day only, to milliseconds, for example 14:03:07.125; no date is kept.
            this.time = DateTime.Now.ToString("HH:mm:ss.fff");
            // The sender is reduced to its ToString text, so a null sender throws here.
            this.sender = sender.ToString();
            this.title = title;
        }

        //LEVEL+TITLE
        public LogInfo(object sender, string title, LogLevel logLevel)
        {
            this.time = DateTime.Now.ToString("HH:mm:ss.fff");
            this.sender = sender.ToString();
            this.title = title;
            this.logLevel = logLevel;
            // Only CMD level gets a default details text; other levels leave details null.
            if (logLevel == LogLevel.CMD)
                this.details = "Success";
        }

        //EXCEPPTION
        public LogInfo(object sender, string title, Exception ex)
            : this(sender, title)
        {
            errorCode = -80000;
            this.logLevel = LogLevel.NONE;
            errorString = ex.Message;
            this.details = ex.StackTrace;
        }

        //TITLE+DETAILS
        public LogInfo(object sender, string title, string details)
            : this(sender, title)
        {
            this.details = details;
        }

        //TITLE+DETAILS+LEVEL
        public LogInfo(object sender, string title, string details, LogLevel logLevel)
            : this(sender, title)
        {
            this.logLevel = logLevel;
            // At ERROR level the passed text is treated as the error message, so details ends up
            // empty instead of repeating it.
            if (logLevel == LogLevel.ERROR)
            {
                this.errorString = details;
                this.errorCode = -80002;
                this.details = string.Empty;
            }

            else
                this.details = details;
        }

        //TITLE(ERRCODE)+LEVEL
        /// <summary>
        /// errCode이 음수 : errorString값을 부여받는다.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="title"></param>
        /// <param name="errorCode"></param>
        /// <param name="logLevel"></param>
        public LogInfo(object sender, string title, int errorCode, LogLevel logLevel = LogLevel.ERROR)
            : this(sender, title)
        {
            this.errorCode = errorCode;
            this.logLevel = logLevel;
            // Zero or positive codes leave errorString null.
            if (errorCode < 0)
                this.errorString = Log.GetErrorString(errorCode, DevType.NONE);
        }

        /// <summary>
        /// Chains with ERROR level and then sets the requested level, so a negative code gets its
        /// error text whatever level is passed.
        /// </summary>
        public LogInfo(object sender, string title, string details, int errorCode, LogLevel logLevel = LogLevel.ERROR)
            : this(sender, title, errorCode, LogLevel.ERROR)
        {
            this.details = details;
            this.errorCode = errorCode;
            this.logLevel = logLevel;
        }
    }
}
