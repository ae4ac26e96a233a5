/*
 * Holds a command's outcome: its result code, a numeric error, message text and any returned data
 * lines.
 */
using System;

namespace RalroRo.Dalbevik
{
    	/// <summary>
    	/// Implement a valid command result object.
    	/// </summary>
    	class CommandResult
    	{
		public ResultCode Result;
    	    public int    ErrorCode;
    	    public string Message;
	    public string[] DataLines;

	    public CommandResult()
		{
			// The default constructor describes an outcome not yet known: Unexpected, error 0,
			// empty message and null DataLines.
			Result = ResultCode.Unexpected;
			ErrorCode = 0;
			Message = String.Empty;
			DataLines = null;
		}

		public CommandResult(ResultCode code, int err, string msg, string[] DataLines)
		{
			Result = code;
			ErrorCode = err;
			Message = msg;
			this.DataLines = DataLines;
		}
	}
}
