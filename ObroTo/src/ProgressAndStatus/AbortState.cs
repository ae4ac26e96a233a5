namespace ObroTo.ProgressAndStatus
{
	/// <summary>
	/// Implements a simple abortion state structure that can be inserted as an abortion state into any
	/// operation that can have its state set to Aborted.
	/// </summary>
	public class AbortState : IProgressAborter
	{
		private bool mAborted = false;
		/// <summary>
		/// Returns true if the state is in a transition to abort, otherwise false.
		/// </summary>
		public bool Aborted
		{
			get {	return mAborted; }
		}

		/// <summary>
		/// Cancelling sets Aborted and it never goes back to false. AllowAbortion is not checked
		/// here.
		/// </summary>
		public void OnProgressCancel(object userState)
		{
			mAborted = true;
		}
		
		
		/// <summary>
		/// Get/Sets the state if everything is allowed to abort
		/// </summary>
		public bool AllowAbortion
		{
			get {	return mAllowAbort; }
			set {	mAllowAbort = value; }
		}
		/// <summary>
		/// Abortion is allowed by default.
		/// </summary>
		private bool mAllowAbort = true;
	}
}
