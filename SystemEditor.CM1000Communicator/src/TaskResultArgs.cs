/*
 * Carries a task's state and a completion percentage, starting at 0, to TaskInProgress listeners;
 * both values can be changed after construction.
 */
namespace SystemEditor.CM1000Communicator
{
    public class TaskResultArgs
    {
        private TaskFinishState _state;
        private double _finishedPercent = 0;

        public TaskResultArgs(TaskFinishState state)
        {
            this._state = state;
        }

        /// <summary>
        /// task 状态
        /// </summary>
        public TaskFinishState State
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// 完成百分比
        /// </summary>
        public double FinishedPercent
        {
            get { return _finishedPercent; }
            set { _finishedPercent = value; }
        }
    }
}
