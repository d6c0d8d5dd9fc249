/*
 * Stores one value per member of an enum type in a plain array sized to the enum's member count,
 * read and written through an enum-typed indexer. The debugger displays it through a proxy that
 * rebuilds the contents as enum/value pairs, so each element appears labelled by its enum member
 * instead of by a bare index.
 */
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;

namespace TalraTec
{
   [DebuggerDisplay("{Value}", Name = "{Enum}")]
   internal class EnumValue<ValueType, EnumType>
   {
      public EnumValue(EnumType e, ValueType v)
      {
         Enum = e;
         Value = v;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
      public ValueType Value;

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      public EnumType Enum;
   }

   internal class EnumArrayDebugView<ValueType, EnumType>
   {
      private EnumArray<ValueType, EnumType> array_;

      public EnumArrayDebugView(EnumArray<ValueType, EnumType> array)
      {
         array_ = array;
      }

      [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
      public EnumValue<ValueType, EnumType>[] Keys
      {
         get
         {
            EnumValue<ValueType, EnumType>[] array = new EnumValue<ValueType, EnumType>[array_.Length];
            int i = 0;

            foreach (EnumType e in EnumHelper.Enumerate<EnumType>())
            {
               // Pairs the i-th enumerated member with the value that the indexer reads for it, so
               // a member whose value falls outside the array's range throws here.
               array[i] = new EnumValue<ValueType, EnumType>(e, array_[e]);
               ++i;
            }
            return array;
         }
      }
   }

   [DebuggerTypeProxy(typeof(EnumArrayDebugView<,>))]
   [DebuggerDisplay("{DebuggerName}")]
   public class EnumArray<ValueType, EnumType> : IEnumerable<ValueType>
   {
      public int Length
      {
         get
         {
            return array_.Length;
         }
      }

      public ValueType this[EnumType index]
      {
         get
         {
            // The boxing cast turns the member's numeric value straight into the slot number.
            // Members must be int-based and run from 0 to count−1; for example, a member equal to
            // 5 in a four-member enum throws IndexOutOfRangeException.
            return array_[(int)(object)index];
         }
         set
         {
            array_[(int)(object)index] = value;
         }
      }

      IEnumerator<ValueType> IEnumerable<ValueType>.GetEnumerator()
      {
         return ((IEnumerable<ValueType>)array_).GetEnumerator();
      }

      IEnumerator IEnumerable.GetEnumerator()
      {
         return array_.GetEnumerator();
      }

      [DebuggerBrowsable(DebuggerBrowsableState.Never)]
      private ValueType[] DebuggerName
      {
         get
         {
            // Returns a new array of default values, so the debugger summary reflects the length
            // only and not the stored contents.
            return new ValueType[Length];
         }
      }

      private ValueType[] array_ = new ValueType[System.Enum.GetValues(typeof(EnumType)).Length];
   }
}
