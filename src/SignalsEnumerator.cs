using System;
using System.Collections;
using torneTec.Visualization.Automation;
using torneTec.Visualization.Layouter;

namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// This class implements an enumerator for the Signals collection. 
	/// </summary>
	public class SignalsEnumerator : IEnumerator
	{
		private Signals m_Owner;
		/// <summary>
		/// Starts before the first item, so the first MoveNext lands on index zero as IEnumerator
		/// requires.
		/// </summary>
		private int currentIndex = -1;

		// Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="owner">The owner signals collection</param>
		public SignalsEnumerator(Signals owner)
		{
			this.m_Owner = owner;
		}
		#region	IEnumerator
		/// <summary>
		/// Get the current enumeration item.
		/// </summary>
		public object Current
		{
			get 
			{ 
				// Reads through the IViSignals interface each time, so an item removed after
				// MoveNext is not detected here.
				return ((IViSignals)m_Owner).Item(currentIndex);
			}
		}

		/// <summary>
		/// Returns true if the end of the collection is passed, false otherwise.
		/// </summary>
		/// <returns>True if the end of the collection is passed, false otherwise</returns>
		public bool MoveNext()
		{
			bool ret = true;

			// The index keeps growing past Count on repeated calls at the end; Current must not be
			// read once MoveNext has returned false.
			currentIndex++;
			if (currentIndex>=((IViSignals)m_Owner).Count)
			{
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Sets the current item pointer to the beginning of the collection.
		/// </summary>
		public void Reset()
		{
			currentIndex = -1;
		}
		#endregion
	}
}
