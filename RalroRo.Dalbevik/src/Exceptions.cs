/*
 * Defines an exception hierarchy rooted at DalbevikException, so callers can catch that one type
 * to handle every exception declared here, or catch a subclass for one kind.
 */
namespace RalroRo.Dalbevik
{
    using System;

    /// <summary>
    /// Both constructors pass the message and, when given, the inner exception straight to
    /// System.Exception, keeping the original failure in InnerException.
    /// </summary>
    public class DalbevikException : Exception
    {
        public DalbevikException( string msg ) : base( msg ) { }
        public DalbevikException( string msg, Exception e ) : base( msg, e ) { }
    }

    /// <summary>
    /// Derives from DalbevikException, not System.TimeoutException, so a catch of
    /// System.TimeoutException won't catch it; inside this namespace the unqualified name means
    /// this class.
    /// </summary>
    public class TimeoutException : DalbevikException
    {
        public TimeoutException( string msg ) : base( msg ) { }
        public TimeoutException( string msg, Exception e ) : base( msg, e ) { }
    }

    public class AbortedException : DalbevikException
    {
        public AbortedException( string msg ) : base( msg ) { }
        public AbortedException( string msg, Exception e ) : base( msg, e ) { }
    }

    public class ConnectException : DalbevikException
    {
        public ConnectException( string msg ) : base( msg ) { }
        public ConnectException( string msg, Exception e ) : base( msg, e ) { }
    }

    public class TransportException : DalbevikException
    {
        public TransportException( string msg ) : base( msg ) { }
        public TransportException( string msg, Exception e ) : base( msg, e ) { }
    }

    public class FileException : DalbevikException
    {
        public FileException( string msg ) : base( msg ) { }
        public FileException( string msg, Exception e ) : base( msg, e ) { }
    }

    public class ServerException : DalbevikException
    {
        public ServerException( string msg ) : base( msg ) { }
        public ServerException( string msg, Exception e ) : base( msg, e ) { }
    }
}
