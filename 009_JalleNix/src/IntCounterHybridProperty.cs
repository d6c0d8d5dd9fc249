/*
 * Serializable node property that holds either a fixed integer or the name of a counter, with a
 * mode flag choosing which one counts. Edit opens a modal form given this instance and returns the
 * dialog's result, and ToString renders whichever value the mode selects. Both values are kept
 * whatever the mode.
 */
using System;

namespace JalleNix
{
	[Serializable]
	public class IntCounterHybridProperty : Dratavex.IO.NodeProperty
	{
		public enum Mode { Value, Counter };

		/// <summary>
		/// Chooses which of val and counterName ToString reports; the other stays stored.
		/// </summary>
		private Mode mode;
		private int val;
		private string counterName;
		public Mode ValueMode
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return mode;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				mode = value;
			}
		}
		public int Value
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return val;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				val = value;
			}
		}
		public string CounterName
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			get
			{
				return counterName;
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
			set
			{
				counterName = value;
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override System.Windows.Forms.DialogResult Edit()
		{
			// The using block disposes the form once ShowDialog returns, whatever the result.
			using (IntCounterHybridPropertyForm form = new IntCounterHybridPropertyForm(this))
			{
				return form.ShowDialog();
			};
		}

		/// <summary>
		/// The override has an empty body, so calling it changes nothing.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override void RemoveDeadReferences()
		{
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Example: in Value mode with val 5 this returns "5"; Counter mode returns
			// counterName, which is null if never set.
			switch (mode)
			{
			case Mode.Value:
				return val.ToString();
			case Mode.Counter:
				return counterName;
			};
			// Reached only when mode holds a number outside the enum, for example through a cast.
			throw new ApplicationException("Unrecognised IntCounterHybrid mode");
		}
	}
}
