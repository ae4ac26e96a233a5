using System.Timers;

namespace SystemEditor.CM1000Communicator
{
    public enum TaskBeginState
    {
        Success = 0,
        DisConnected = 1,
        AnotherTaskInProgress = 2,
        CommandNull = 3,
        TaskNull = 4
    }
    /// <summary>
    /// UploadManager handles every state other than Success and InProgress as one failure path.
    /// </summary>
    public enum TaskFinishState
    {
        Success = 0,
        InProgress = 1,
        TimeOut = 2,
        Aborted = 3,
        CheckSumError = 4,
        Error = 5
    }

    public delegate void TaskInProgressHandler(object sender, TaskResultArgs args);
    public delegate void TransferFinishedHandler();
}
