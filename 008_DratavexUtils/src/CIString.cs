/*
 * Wraps a string so that equality ignores letter case, while ToString still returns the original
 * text.
 */
using System;

namespace Dratavex.Utils
{
    public class CIString : IEquatable<CIString>
    {

        String data_;

        public CIString(String data)
        {
            this.data_ = data;
        }

        public bool Equals(CIString other)
        {
            // Lowercases both sides with the current culture.
            return data_.ToLower().Equals(other.data_.ToLower());
        }

        public override string ToString()
        {
            return data_;
        }


    }
}
