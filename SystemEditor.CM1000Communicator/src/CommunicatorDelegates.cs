using System.IO.Ports;

namespace SystemEditor.CM1000Communicator
{
    // DataReceivedHandler
    internal delegate void DataReceivedHandler( object sender , DataArgs args );
    // TimeOutErrorHandler
    internal delegate void TimeOutErrorHandler( object sender );
    
}
