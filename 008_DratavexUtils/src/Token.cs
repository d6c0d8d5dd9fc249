using System;

namespace Dratavex.Utils
{
    /// <summary>
    /// A token to be used in scripts.
    /// </summary>
    [Serializable]
    public class Token
    {
        #region SERIALIZATION

        const int currentVersionNumber = 1;

        /// <summary>
        /// Writes the version number first, so a reader can check it before reading the other
        /// fields.
        /// </summary>
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("versionNumber", currentVersionNumber);
            info.AddValue("token", token);
            info.AddValue("type", type);
        }

        #endregion SERIALIZATION


        private string token;       // The value of the token
        private TokenType type;     // The type of the token

        /// <summary>
        /// The types of tokens,
        /// 0 - Keyword
        /// 1 - String
        /// 2 - Float
        /// 3 - Integer
        /// </summary>
        public enum TokenType
        {
            /// <summary>
            /// The numeric values are listed in the enum's comment above. Reordering members
            /// changes these numbers and the type values that GetObjectData stores.
            /// </summary>
            KEYWORD = 0,
            STRING,
            FLOAT,
            INT
        };

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="type">The type of the token.</param>
        /// <param name="token">The value of the token.</param>
        public Token(TokenType type, string token)
        {
            this.type = type;
            this.token = token;
        }

        /// <summary>
        /// Getter to get the token's value.
        /// </summary>
        public string Value
        {
            get { return this.token; }
        }

        /// <summary>
        /// Getter to get the token's type.
        /// </summary>
        public TokenType Type
        {
            get { return type; }
        }

        /// <summary>
        /// To String override.
        /// </summary>
        /// <returns>A string representation of the token.</returns>
        public override string ToString()
        {
            string val = "";
            // Only STRING values get their quotes back, because ParseLine removes the quotes when
            // it reads a string. Tokens of every other type print as their raw text.
            switch (type)
            {
                case TokenType.STRING:
                    val = "\"" + token + "\"";
                    break;
                default:
                    val = token;
                    break;
            }
            return val;
        }
    }
}
