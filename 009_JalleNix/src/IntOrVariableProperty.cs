/*
 * Stores a node property that is either a fixed integer or the name of a variable, chosen by a
 * mode flag, along with a minimum and a maximum. The editor dialog receives this instance and
 * edits it through the public properties. ToString shows whichever of the two values the current
 * mode selects. Min and Max are only stored; nothing here clamps Value to them.
 */
using System;
using System.Windows.Forms;

using Dratavex.Asset;
using Dratavex.Resource;
using Dratavex.Utils;
using Dratavex.IO;

namespace JalleNix
{
  [Serializable]
  public class IntOrVariableProperty : NodeProperty
  {
    /// <summary>
    /// Value and Variable are the only distinct members. Constant, Scalar, Integer and Int are
    /// aliases equal to Value, so a switch can name only one of them per case without a
    /// duplicate-case error.
    /// </summary>
    public enum Mode
    {
      Value,
      Variable,
      Constant = Value,
      Scalar = Value,
      Integer = Value,
      Int = Value,
    }

    //
    // Internal attributes
    //

    Mode mode;
    int val;
    string variableName = "";
    int min;
    int max;

    public IntOrVariableProperty(string name)
      : base(name, "Int")
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override DialogResult Edit()
    {
      // The using block disposes the form once the modal dialog closes, and the dialog's result is
      // passed back to the caller.
      using (IntOrVariablePropertyForm dialog = new IntOrVariablePropertyForm(this))
      {
        return dialog.ShowDialog();
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override void RemoveDeadReferences()
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public override string ToString()
    {
      // A mode field left at its default is Value, the zero member, so a new property prints its
      // integer, for example 0. The default branch is reached only by a mode outside the two
      // members, such as one cast from an integer.
      switch (ValueMode)
      {
        case Mode.Value: return Value.ToString();
        case Mode.Variable: return VariableName;
        default: throw new ApplicationException("Unrecognised IntOrVariableProperty mode");
      }
    }

    //
    // Public Methods
    //

    public Mode ValueMode
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return mode; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { mode = value; }
    }

    public int Value
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return val; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { val = value; }
    }

    public string VariableName
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return variableName; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { variableName = value; }
    }

    public int Min
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return min; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { min = value; }
    }

    public int Max
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return max; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      set { max = value; }
    }
  }
}
