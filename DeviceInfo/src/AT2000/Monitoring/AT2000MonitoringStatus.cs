/*
 * Holds a monitoring state and an error code that stay consistent. Setting any state other than
 * Error resets the error to NoError. Setting any error other than NoError forces the state to
 * Error.
 */
using System.Text;
using DeviceInfo.Monitoring;

namespace DeviceInfo.AT2000.Monitoring
{
    // encapsulates the concept of the monitoring state.
    public class AT2000MonitoringStatus : MonitoringStatus
    {
        public AT2000MonitoringStatus() { }

        // constructors.
        public AT2000MonitoringStatus(MonitoringStates state, MonitoringErrors error)
        {
            // Order matters: Status may clear the error before Error is stored. (Error, NoError)
            // ends in state Error with NoError.
            this.Status = state;
            this.Error = error;
        }

        public AT2000MonitoringStatus(MonitoringStates state)
        {
            this.Status = state;
        }

        public AT2000MonitoringStatus(MonitoringErrors error)
        {
            // Unless the error is NoError, this also sets the state to Error.
            this.Error = error;
        }

        private MonitoringStates mStatus;
        public MonitoringStates Status
        {
            get { return mStatus; }
            set
            {
                mStatus = value;
                if (value != MonitoringStates.Error)
                {
                    Error = MonitoringErrors.NoError;
                }
            }
        }

        /// <summary>
        /// Stays UnknownError until a state or an error is assigned.
        /// </summary>
        private MonitoringErrors mError = MonitoringErrors.UnknownError;
        public MonitoringErrors Error
        {
            get { return mError; }
            set 
            { 
                mError = value;
                if (value != MonitoringErrors.NoError)
                {
                    // Writes the field directly so the error just stored is left unchanged.
                    mStatus = MonitoringStates.Error;
                }
            }
        }

        public override string ToString()
        {
            // The status name is the resource key. The localized text is the format string and
            // receives the error name.
            string text = mResMgr.GetString(this.Status.ToString());
            return text == null ? null : string.Format(text, this.Error.ToString());
        }

    }
}
