/*
 * Holds the five fields of a user-data request or reply and converts them to and from one text
 * form. The fields are joined by CRLF in a fixed order: request id, user id, service name, sync
 * type, command. ClassToString builds the text sent to the server, and StringToClass reads a reply
 * in the same layout back into the fields, so both ends must keep that order.
 */
using System;

namespace DraviNix.Command
{
    public class CommandBaseInfo
    {
        private int _requestId;
        private string _userId = "";
        private string _serviceName = "";
        private string _syncType = "";
        private string _command = "";

        public int RequestID
        {
            get
            {
                return _requestId;
            }
            set
            {
                _requestId = value;
            }
        }

        public string UserID
        {
            get
            {
                return _userId;
            }
            set
            {
                _userId = value;
            }
        }

        public string ServiceName
        {
            get
            {
                return _serviceName;
            }
            set
            {
                _serviceName = value;
            }
        }

        public string SyncType
        {
            get
            {
                return _syncType;
            }
            set
            {
                _syncType = value;
            }
        }

        public string Command
        {
            get
            {
                return _command;
            }
            set
            {
                _command = value;
            }
        }

        /// <summary>
        /// Splits on the first four CRLFs, and the command takes everything after the fourth, so it
        /// may itself hold CRLFs. Example: "7\r\nu\r\nS\r\n1\r\na\r\nb" gives id 7, user u, service
        /// S, sync type 1 and command "a\r\nb". With no CRLF at all the method returns at once and
        /// every field keeps its prior value.
        /// </summary>
        public void StringToClass(string content)
        {
            int index = 0;
            int startIndex = 0;
            int length = 0;

            index = content.IndexOf("\r\n");
            if (index < 0)
            {
                return;
            }
            else
            {
                length = index - startIndex;
                // A non-numeric first field sets the request id to 0, since TryParse writes 0 on
                // failure.
                int.TryParse(content.Substring(0, length), out _requestId);
                startIndex = index + "\r\n".Length;
                // From here each later separator must exist; if IndexOf returns -1 the length
                // turns negative and Substring throws, and the callers here run it inside try
                // blocks.
                index = content.IndexOf("\r\n", startIndex);
                length = index - startIndex;


                _userId = content.Substring(startIndex, length);
                startIndex = index + "\r\n".Length;
                index = content.IndexOf("\r\n", startIndex);
                length = index - startIndex;
                _serviceName = content.Substring(startIndex, length);
                startIndex = index + "\r\n".Length;
                index = content.IndexOf("\r\n", startIndex);
                length = index - startIndex;
                _syncType = content.Substring(startIndex, length);
                startIndex = index + "\r\n".Length;
                _command = content.Substring(startIndex);
            }
        }

        /// <summary>
        /// Gives back the same fields through StringToClass as long as no field but the command
        /// contains CRLF.
        /// </summary>
        public string ClassToString()
        {
            return string.Format("{0}\r\n{1}\r\n{2}\r\n{3}\r\n{4}", _requestId, _userId, _serviceName, _syncType, _command);
        }
    }
}
