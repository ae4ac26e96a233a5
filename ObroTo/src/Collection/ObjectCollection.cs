using System;
using System.Collections;

namespace ObroTo.Collection
{
	/// <summary>
	/// A generic, object collection.
    /// Similar to <see cref="System.Collections.CollectionBase" /> but somewhat enhanced
	/// </summary>
	/// <example>Collections preserve the order in which items are added</example>
	public class ObjectCollection : CollectionBase
	{	
		// event dispatcher def
		/// <summary>
		/// Is the method that has to be called in the case of an event of 
        /// type <see cref="ElementAdded"/> or <see cref="ElementRemoved"/>
        /// the dispatched event <param name="listItem"> is the object that 
        /// was added, or removed respectively
        /// </param>
        /// <param name="sender"> is the Object Collection that dispatched the event </param>
		/// </summary>
		public delegate void ListAlterEventHandler(object sender, object listItem);

        /// <summary>
        /// Backing delegate for ElementAdded; it stays null until a handler is attached, and
        /// OnElementAdded relies on that null check.
        /// </summary>
        private ListAlterEventHandler l = null;
        /// <summary>
        /// Event that is dispatched to the call back method that alters the list. 
        /// As parameters, both the <see cref="ElementAdded"/> 
        /// and the <see cref="ElementRemoved"/> event provide the <see cref="ListAlterEventHandler"/> delegate 
        /// that owns 2 parameters: the object that dispatched the event and the item that was added.
        /// </summary>
        public event ListAlterEventHandler ElementAdded
        {
            // Synchronized locks on this instance, so concurrent add and remove calls cannot lose
            // a handler while the delegate is being rebuilt.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                // Delegate.Combine returns a new delegate rather than changing the old one, so a
                // copy taken earlier keeps its former handler list.
                l = (ListAlterEventHandler) System.Delegate.Combine(l, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                // Removing a handler that was never attached leaves the list unchanged, and
                // removing the last one sets the field back to null.
                l = (ListAlterEventHandler) System.Delegate.Remove(l, value);
            }
        }

        /// <summary>
        /// Backing delegate for ElementRemoved; the same null rule applies as for the ElementAdded
        /// field.
        /// </summary>
        private ListAlterEventHandler m = null;

        /// <summary>
        /// Event that is dispatched to the call back method that alters the list. 
        /// As parameters, both the <see cref="ElementAdded"/> and the <see cref="ElementRemoved"/> 
        /// event provide the <see cref="ListAlterEventHandler"/> delegate that owns 2 parameters: 
        /// the object that dispatched the event and the item that was removed.
        /// </summary>
        public event ListAlterEventHandler ElementRemoved
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                m = (ListAlterEventHandler) System.Delegate.Combine(m, value);
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                m = (ListAlterEventHandler) System.Delegate.Remove(m, value);
            }
        }
            
        /// <summary>
        /// Does nothing more than the base classes
        /// </summary>
		public ObjectCollection() :base(){}

		/// <summary>
		/// Exposes a public middle way way to invoke <see cref="CollectionBase.List"/>.<see cref="IList.Add"/> without explicit 
		/// casting the list (which is not allowed by the compiler) to the type IList
        /// otherwise, the statement (((IList)t).Items.Add(listItem));
        /// should have been used.
     	/// </summary>
		/// <param name="listItem">the object that is to be added</param>
		public void Add(Object listItem) 
		{
			// The item goes through CollectionBase.List, so the base class runs its OnInsert and
			// OnInsertComplete hooks around it. No event is raised here; a derived class has to
			// call OnElementAdded itself.
			List.Add(listItem);
		}

		/// <summary>
		/// Exposes a public middle way way to invoke <see cref="CollectionBase.List"/>.<see cref="IList.Contains"/> 
        /// without explicit casting the list (which is not allowed by the compiler 
        /// to the type IList
        /// otherwise, the statement (((IList)t).Items.Contains(listItem));
        /// should have been used.
		/// </summary>
		/// <param name="listItem">the object to look for</param>
		/// <returns> Returns <b>true</b> if object is found in the list, else <b>false</b></returns>
		public bool Contains(Object listItem) 
		{
			return List.Contains(listItem);
		}


        /// <summary>
        /// Invokes the <see cref="ElementAdded"/> event
        /// and the appropriate methods attached to the <see cref="ElementAdded"/> <see cref="ListAlterEventHandler"/> event.
        /// </summary>
        /// <param name="listItem">Thie object that was added</param>
        protected void OnElementAdded(Object listItem)
        {
            // The field is read twice, so a handler removed on another thread between the check
            // and the call can still leave a null invocation.
            if (l != null)
            {
                l(this, listItem);
            }
        }

        /// <summary>
        /// Invokes the <see cref="ElementRemoved"/> event
        /// and the appropriate methods attached to the <see cref="ElementRemoved"/> <see cref="ListAlterEventHandler"/> event.
        /// </summary>
        /// <param name="listItem">Thie object that was removed</param>
        protected void OnElementRemoved(Object listItem)
        {
            // The field is read twice, so a handler removed on another thread between the check
            // and the call can still leave a null invocation.
            if (m != null)
            {
                m(this, listItem);
            }
        }	
	}
}
