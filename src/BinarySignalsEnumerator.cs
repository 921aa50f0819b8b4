using System;
using System.Collections;
using torneTec.Visualization.Automation;


namespace torneTec.Visualization.Instruments.Adapter
{
	/// <summary>
	/// Defines a type-safe class to enumerate <see cref="BinarySignals"/>.
	/// </summary>
	public class BinarySignalsEnumerator : IEnumerator
	{
		/// <summary>
		/// Starts before the first item, so the first MoveNext moves to index 0.
		/// </summary>
		private int currentIndex = -1;
		private BinarySignals m_Owner = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="BinarySignalsEnumerator"/> class.
		/// </summary>
		/// <param name="owner">The owner.</param>
		public BinarySignalsEnumerator(BinarySignals owner)
		{
			m_Owner = owner;
		}

		/// <summary>
		/// Gets the current element in the collection.
		/// </summary>
		public object Current
		{
			get
			{
				// Indexed live through IViBinarySignals, so changes to the collection during
				// enumeration show up and are not caught.
				return ((IViBinarySignals)m_Owner).Item(currentIndex);
			}
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>
		/// true if the enumerator was successfully advanced to the next element; false if the enumerator has passed the end of the collection.
		/// </returns>
		public bool MoveNext()
		{
			bool result = true;
			currentIndex++;
			// The count is read again on every step. With an empty collection the first call
			// returns false.
			if (currentIndex >= ((IViBinarySignals)m_Owner).Count)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		///  Sets the enumerator to its initial position, which is before the first element in the collection.
		/// </summary>
		public void Reset()
		{
			currentIndex = -1;
		}
	}
}
