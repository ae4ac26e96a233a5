/*
 * Runs at most one task at a time over a shared communicator. BeginTask claims the slot,
 * subscribes to the task's progress events and starts it, and a failed start ends the task at
 * once. Each progress event is passed on to TaskInProgress listeners. Any state other than
 * InProgress stops the communicator's timer and ends the task first, which frees the slot.
 */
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

    /// <summary>
    /// Runs one task at a time over a communicator and passes each task's progress on; a task
    /// that reaches a final state is ended and the manager is free for the next.
    /// </summary>
    public class TaskManager
    {
        private DataCommunicator _dataCommunicator;
        private Task _currentTask;

        public TaskManager(DataCommunicator dataCommunicator)
        {
            _dataCommunicator = dataCommunicator;
        }

        public event TaskInProgressHandler TaskInProgress;

        public bool IsTaskInProgress
        {
            get { return _currentTask != null; }
        }

        public TaskBeginState BeginTask(Task task)
        {
            if (task == null)
            {
                return TaskBeginState.TaskNull;
            }
            if (_currentTask != null)
            {
                return TaskBeginState.AnotherTaskInProgress;
            }
            _currentTask = task;
            // The handler is attached before the task starts, so any progress raised during
            // task.BeginTask is already routed here.
            task.TaskInProgress += new TaskInProgressHandler(Task_TaskInProgress);
            TaskBeginState state = task.BeginTask(_dataCommunicator);
            if (state != TaskBeginState.Success)
            {
                FinishTask(task);
            }
            return state;
        }

        public void AbortTask()
        {
            if (_currentTask != null)
            {
                _currentTask.AbortTask();
            }
        }

        private void Task_TaskInProgress(object sender, TaskResultArgs args)
        {
            if (args.State != TaskFinishState.InProgress)
            {
                _dataCommunicator.StopTimer();
                // The task is finished before listeners are told, so IsTaskInProgress is already
                // false inside their handlers and a new task can begin from there.
                FinishTask((Task)sender);
            }
            if (TaskInProgress != null)
            {
                TaskInProgress(sender, args);
            }
        }

        private void FinishTask(Task task)
        {
            // A fresh delegate still detaches the handler, because delegates compare equal by
            // target and method.
            task.TaskInProgress -= new TaskInProgressHandler(Task_TaskInProgress);
            task.EndTask();
            // The slot is cleared only when the task being finished is the one that holds it.
            if (_currentTask == task)
            {
                _currentTask = null;
            }
        }
    }
}
