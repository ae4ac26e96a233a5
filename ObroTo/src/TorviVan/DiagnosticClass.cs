using System;
using System.Diagnostics;

namespace TorviVan
{
	/// <summary>
	/// Class to write centralized :EventLog
	/// </summary>
	public class AvEventLog
  	{
    /// <summary>
    /// Event log usage mode
    /// </summary>
    public enum EventLogModes
    {
      /// <summary>
      /// Event log disabled
      /// </summary>
      Off = 0,

      /// <summary>
      /// Event log for error only
      /// </summary>
      Minimal,

      /// <summary>
      /// Full event log
      /// </summary>
      Complete

    }
    /// <summary>
    /// Defaults to Off, so nothing is written until a mode is set.
    /// </summary>
    public static AvEventLog.EventLogModes EventLogMode;

    // Event log object
    protected static System.Diagnostics.EventLog m_sEventLog = null;

    /// <summary>
    /// set the selected event log as used by the library.
    /// </summary>
    /// <param name="eventlog"></param>
    public static void SetEventLog(System.Diagnostics.EventLog eventlog)
    {
      m_sEventLog = eventlog;
    }

    /// <summary>
    /// Write an entry in the event log as a <see cref="System.Diagnostics.EventLogEntryType.Warning"/>.
    /// </summary>
    /// <param name="Text">text to be logged</param>
    public static void WriteToEventLog (string Text)
		{
      WriteToEventLog(Text , System.Diagnostics.EventLogEntryType.Warning , false ) ;
		}

    /// <summary>
    /// Write an entry in the event log as a <see cref="System.Diagnostics.EventLogEntryType.Warning"/>.
    /// </summary>
    /// <param name="Text">text to be logged</param>
    /// <param name="Critical">
    /// true: event is written anyway (even though the event log is not in <see cref="AvEventLog.EventLogModes.Complete"/> mode)
    /// false: event is written only if the event log is  <see cref="AvEventLog.EventLogModes.Complete"/> mode
    /// </param>
    public static void WriteToEventLog (string Text, bool Critical)
		{
      WriteToEventLog(Text , System.Diagnostics.EventLogEntryType.Warning , Critical ) ;
		}

    /// <summary>
    /// Write an entry in the event log as a specified type.
    /// </summary>
    /// <param name="Text">text to be logged</param>
    /// <param name="type">log type</param>
    public static void WriteToEventLog(string Text , System.Diagnostics.EventLogEntryType type)
		{
      WriteToEventLog(Text , type , false ) ;
		}

    /// <summary>
    /// Write an entry in the event log as a specified type.
    /// </summary>
    /// <param name="Text">text to be logged</param>
    /// <param name="type">log type</param>
    /// <param name="Critical">
    /// true: event is written anyway (even though the event log is not in <see cref="AvEventLog.EventLogModes.Complete"/> mode)
    /// false: event is written only if the event log is  <see cref="AvEventLog.EventLogModes.Complete"/> mode
    /// </param>
    public static void WriteToEventLog(string Text , System.Diagnostics.EventLogEntryType type , bool Critical)
		{
      // Nothing is logged until SetEventLog has supplied a log.
      if (m_sEventLog != null)
			{
				try
				{
          // Complete writes every entry; Minimal writes only critical ones; Off writes none.
          switch (AvEventLog.EventLogMode)
				{
				case EventLogModes.Complete:
					{
						m_sEventLog.WriteEntry(Text , type ) ;
						break;
					}
				case EventLogModes.Minimal:
					{
						if ( Critical ) m_sEventLog.WriteEntry(Text , type ) ;
						break;
					}
				case EventLogModes.Off:
					{
						break;
					}
				}

				}
				catch(Exception)
				{
				}
			}
		}

	}
}
