/*
 * Declares set contracts whose Add reports, through an out flag, whether insertion happened.
 */
using System.Collections.Generic;

namespace Dratavex.Collections
{
  interface ISet
  {
    void Add(object value, out bool added);
  }

  namespace Generic
  {
    interface ISet<T> : ICollection<T>
    {
      void Add(T value, out bool added);
    }
  }
}
