/*
 * Translates members of the nested KeyboardKey enum into two kinds of text: a script constant such
 * as "KEY_ESCAPE" and a readable name such as "Escape". Each text kind lives in its own static
 * dictionary. Each dictionary starts null and is filled the first time a getter needs it, so
 * nothing is built until a lookup happens. GetScriptKeyConstant reads the constants table.
 * GetScriptKeyName and the ScriptKeyNames property share the names table. Keys missing from a
 * table fall back to a fixed string rather than throwing, and the two getters use different
 * fallbacks.
 */
namespace Dratavex.IO
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Only static members are declared, so callers use the type directly and never need an
    /// instance to translate a key.
    /// </summary>
    public class CScriptKeyboard
    {
        /// <summary>
        /// Stays null until the first GetScriptKeyConstant call. After that it holds the same
        /// dictionary instance for the life of the process, because nothing in the class resets it.
        /// </summary>
        private static Dictionary<KeyboardKey, string> scriptKeyConstants;
        /// <summary>
        /// Filled lazily by whichever runs first, GetScriptKeyName or the ScriptKeyNames getter.
        /// Both then see the same instance.
        /// </summary>
        private static Dictionary<KeyboardKey, string> scriptKeyNames;
        
        /// <summary>
        /// Declaring a static constructor, even an empty one, keeps the runtime from marking the
        /// type beforefieldinit. Static setup is therefore tied to first access of the type rather
        /// than an earlier point the runtime may choose. The lazy tables do not depend on it, since
        /// they are built by explicit null checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static CScriptKeyboard()
        {
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetScriptKeyConstant(KeyboardKey key)
        {
            // The null check is the only trigger for building the table. Once PopulateKeyConstants
            // has assigned the field, later calls skip straight to the lookup.
            if (scriptKeyConstants == null)
            {
                PopulateKeyConstants();
            }
            // ContainsKey followed by the indexer does two hash lookups. A miss never reaches the
            // indexer, so unknown keys cannot raise KeyNotFoundException.
            if (scriptKeyConstants.ContainsKey(key))
            {
                return scriptKeyConstants[key];
            }
            // Every enum member except None has an entry, so None falls through to here. So does
            // any integer cast to KeyboardKey outside the declared range, for example
            // (KeyboardKey)500. Callers get an empty string they can test for.
            return "";
        }

        /// <summary>
        /// Works like GetScriptKeyConstant but against the names table and with a different
        /// fallback. For example, KeyboardKey.LeftBracket gives "Left Bracket", while
        /// KeyboardKey.None gives "{None}" here but "" from GetScriptKeyConstant.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetScriptKeyName(KeyboardKey key)
        {
            if (scriptKeyNames == null)
            {
                PopulateKeyNames();
            }
            // Only keys added by PopulateKeyNames are found. Any new enum member also needs a line
            // there, or it shows as "{None}".
            if (scriptKeyNames.ContainsKey(key))
            {
                return scriptKeyNames[key];
            }
            // The braces keep this placeholder from matching any real key name in the table, so a
            // caller displaying it can tell it apart from an actual key.
            return "{None}";
        }

        /// <summary>
        /// Exposes the names table itself for callers that want to enumerate or look up names in
        /// bulk.
        /// </summary>
        public static Dictionary<KeyboardKey, string> ScriptKeyNames
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Same lazy trigger as GetScriptKeyName, so reading this property first builds the
                // table that the getter will reuse.
                if (scriptKeyNames == null)
                {
                    PopulateKeyNames();
                }
                // Returns the live dictionary, not a copy. Any Add or Remove made by a caller
                // changes what GetScriptKeyName returns from then on.
                return scriptKeyNames;
            }
        }

        /// <summary>
        /// Runs at most once in normal use, because the field is non-null afterwards and no caller
        /// resets it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateKeyConstants()
        {
            // The field is assigned before any Add runs. If an Add threw, for instance on a key
            // listed twice, the field would stay non-null but partly filled. The null check in
            // GetScriptKeyConstant would then never rebuild it, so each key must appear exactly
            // once below.
            scriptKeyConstants = new Dictionary<KeyboardKey, string>();
            scriptKeyConstants.Add(KeyboardKey.Escape, "KEY_ESCAPE");
            scriptKeyConstants.Add(KeyboardKey._0, "KEY_0");
            scriptKeyConstants.Add(KeyboardKey._1, "KEY_1");
            scriptKeyConstants.Add(KeyboardKey._2, "KEY_2");
            scriptKeyConstants.Add(KeyboardKey._3, "KEY_3");
            scriptKeyConstants.Add(KeyboardKey._4, "KEY_4");
            scriptKeyConstants.Add(KeyboardKey._5, "KEY_5");
            scriptKeyConstants.Add(KeyboardKey._6, "KEY_6");
            scriptKeyConstants.Add(KeyboardKey._7, "KEY_7");
            scriptKeyConstants.Add(KeyboardKey._8, "KEY_8");
            scriptKeyConstants.Add(KeyboardKey._9, "KEY_9");
            scriptKeyConstants.Add(KeyboardKey.Minus, "KEY_MINUS");
            scriptKeyConstants.Add(KeyboardKey.Equals, "KEY_EQUALS");
            // Back and BackSpace are separate enum members with separate constants, KEY_BACK here
            // and KEY_BACKSPACE further down. They do not resolve to the same string.
            scriptKeyConstants.Add(KeyboardKey.Back, "KEY_BACK");
            scriptKeyConstants.Add(KeyboardKey.Tab, "KEY_TAB");
            scriptKeyConstants.Add(KeyboardKey.Q, "KEY_Q");
            scriptKeyConstants.Add(KeyboardKey.W, "KEY_W");
            scriptKeyConstants.Add(KeyboardKey.E, "KEY_E");
            scriptKeyConstants.Add(KeyboardKey.R, "KEY_R");
            scriptKeyConstants.Add(KeyboardKey.T, "KEY_T");
            scriptKeyConstants.Add(KeyboardKey.Y, "KEY_Y");
            scriptKeyConstants.Add(KeyboardKey.U, "KEY_U");
            scriptKeyConstants.Add(KeyboardKey.I, "KEY_I");
            scriptKeyConstants.Add(KeyboardKey.O, "KEY_O");
            scriptKeyConstants.Add(KeyboardKey.P, "KEY_P");
            scriptKeyConstants.Add(KeyboardKey.LeftBracket, "KEY_LBRACKET");
            scriptKeyConstants.Add(KeyboardKey.RightBracket, "KEY_RBRACKET");
            scriptKeyConstants.Add(KeyboardKey.Return, "KEY_RETURN");
            scriptKeyConstants.Add(KeyboardKey.LeftControl, "KEY_LCONTROL");
            scriptKeyConstants.Add(KeyboardKey.A, "KEY_A");
            scriptKeyConstants.Add(KeyboardKey.S, "KEY_S");
            scriptKeyConstants.Add(KeyboardKey.D, "KEY_D");
            scriptKeyConstants.Add(KeyboardKey.F, "KEY_F");
            scriptKeyConstants.Add(KeyboardKey.G, "KEY_G");
            scriptKeyConstants.Add(KeyboardKey.H, "KEY_H");
            scriptKeyConstants.Add(KeyboardKey.J, "KEY_J");
            scriptKeyConstants.Add(KeyboardKey.K, "KEY_K");
            scriptKeyConstants.Add(KeyboardKey.L, "KEY_L");
            scriptKeyConstants.Add(KeyboardKey.SemiColon, "KEY_SEMICOLON");
            scriptKeyConstants.Add(KeyboardKey.Apostrophe, "KEY_APOSTROPHE");
            scriptKeyConstants.Add(KeyboardKey.Grave, "KEY_GRAVE");
            scriptKeyConstants.Add(KeyboardKey.LeftShift, "KEY_LSHIFT");
            scriptKeyConstants.Add(KeyboardKey.BackSlash, "KEY_BACKSLASH");
            scriptKeyConstants.Add(KeyboardKey.Z, "KEY_Z");
            scriptKeyConstants.Add(KeyboardKey.X, "KEY_X");
            scriptKeyConstants.Add(KeyboardKey.C, "KEY_C");
            scriptKeyConstants.Add(KeyboardKey.V, "KEY_V");
            scriptKeyConstants.Add(KeyboardKey.B, "KEY_B");
            scriptKeyConstants.Add(KeyboardKey.N, "KEY_N");
            scriptKeyConstants.Add(KeyboardKey.M, "KEY_M");
            scriptKeyConstants.Add(KeyboardKey.Comma, "KEY_COMMA");
            scriptKeyConstants.Add(KeyboardKey.Period, "KEY_PERIOD");
            scriptKeyConstants.Add(KeyboardKey.ForwardSlash, "KEY_SLASH");
            scriptKeyConstants.Add(KeyboardKey.RightShift, "KEY_RSHIFT");
            scriptKeyConstants.Add(KeyboardKey.Space, "KEY_SPACE");
            // Capital and CapsLock are likewise distinct members, mapped to KEY_CAPITAL and
            // KEY_CAPSLOCK respectively.
            scriptKeyConstants.Add(KeyboardKey.Capital, "KEY_CAPITAL");
            scriptKeyConstants.Add(KeyboardKey.F1, "KEY_F1");
            scriptKeyConstants.Add(KeyboardKey.F2, "KEY_F2");
            scriptKeyConstants.Add(KeyboardKey.F3, "KEY_F3");
            scriptKeyConstants.Add(KeyboardKey.F4, "KEY_F4");
            scriptKeyConstants.Add(KeyboardKey.F5, "KEY_F5");
            scriptKeyConstants.Add(KeyboardKey.F6, "KEY_F6");
            scriptKeyConstants.Add(KeyboardKey.F7, "KEY_F7");
            scriptKeyConstants.Add(KeyboardKey.F8, "KEY_F8");
            scriptKeyConstants.Add(KeyboardKey.F9, "KEY_F9");
            scriptKeyConstants.Add(KeyboardKey.F10, "KEY_F10");
            scriptKeyConstants.Add(KeyboardKey.NumLock, "KEY_NUMLOCK");
            scriptKeyConstants.Add(KeyboardKey.ScrollLock, "KEY_SCROLL");
            scriptKeyConstants.Add(KeyboardKey.Numpad7, "KEY_NUMPAD7");
            scriptKeyConstants.Add(KeyboardKey.Numpad8, "KEY_NUMPAD8");
            scriptKeyConstants.Add(KeyboardKey.Numpad9, "KEY_NUMPAD9");
            scriptKeyConstants.Add(KeyboardKey.Numpad4, "KEY_NUMPAD4");
            scriptKeyConstants.Add(KeyboardKey.Numpad5, "KEY_NUMPAD5");
            scriptKeyConstants.Add(KeyboardKey.Numpad6, "KEY_NUMPAD6");
            scriptKeyConstants.Add(KeyboardKey.Numpad1, "KEY_NUMPAD1");
            scriptKeyConstants.Add(KeyboardKey.Numpad2, "KEY_NUMPAD2");
            scriptKeyConstants.Add(KeyboardKey.Numpad3, "KEY_NUMPAD3");
            scriptKeyConstants.Add(KeyboardKey.Numpad0, "KEY_NUMPAD0");
            scriptKeyConstants.Add(KeyboardKey.NumpadEnter, "KEY_NUMPADENTER");
            scriptKeyConstants.Add(KeyboardKey.RightControl, "KEY_RCONTROL");
            scriptKeyConstants.Add(KeyboardKey.Home, "KEY_HOME");
            scriptKeyConstants.Add(KeyboardKey.Up, "KEY_UP");
            scriptKeyConstants.Add(KeyboardKey.Left, "KEY_LEFT");
            scriptKeyConstants.Add(KeyboardKey.Right, "KEY_RIGHT");
            scriptKeyConstants.Add(KeyboardKey.End, "KEY_END");
            scriptKeyConstants.Add(KeyboardKey.Down, "KEY_DOWN");
            scriptKeyConstants.Add(KeyboardKey.Insert, "KEY_INSERT");
            scriptKeyConstants.Add(KeyboardKey.Delete, "KEY_DELETE");
            scriptKeyConstants.Add(KeyboardKey.LeftWindows, "KEY_LWIN");
            scriptKeyConstants.Add(KeyboardKey.RightWindows, "KEY_RWIN");
            scriptKeyConstants.Add(KeyboardKey.BackSpace, "KEY_BACKSPACE");
            scriptKeyConstants.Add(KeyboardKey.NumpadStar, "KEY_NUMPADSTAR");
            scriptKeyConstants.Add(KeyboardKey.LeftAlt, "KEY_LALT");
            scriptKeyConstants.Add(KeyboardKey.CapsLock, "KEY_CAPSLOCK");
            scriptKeyConstants.Add(KeyboardKey.NumpadMinus, "KEY_NUMPADMINUS");
            scriptKeyConstants.Add(KeyboardKey.NumpadPlus, "KEY_NUMPADPLUS");
            scriptKeyConstants.Add(KeyboardKey.NumpadPeriod, "KEY_NUMPADPERIOD");
            scriptKeyConstants.Add(KeyboardKey.NumpadSlash, "KEY_NUMPADSLASH");
            scriptKeyConstants.Add(KeyboardKey.RightAlt, "KEY_RALT");
            // PageUp and PageDown are added last even though the enum declares them beside Up and
            // Down. Lookups go by key, so the order of Add calls does not affect any result.
            scriptKeyConstants.Add(KeyboardKey.PageUp, "KEY_PGUP");
            scriptKeyConstants.Add(KeyboardKey.PageDown, "KEY_PGDN");
        }

        /// <summary>
        /// Mirrors PopulateKeyConstants key for key, so the two tables cover the same set of
        /// members. A key added to one list should be added to the other to keep both getters
        /// consistent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void PopulateKeyNames()
        {
            // As with the constants table, the field is set before the Adds, so a duplicate key
            // would leave a partial table that is never rebuilt.
            scriptKeyNames = new Dictionary<KeyboardKey, string>();
            scriptKeyNames.Add(KeyboardKey.Escape, "Escape");
            scriptKeyNames.Add(KeyboardKey._0, "0");
            scriptKeyNames.Add(KeyboardKey._1, "1");
            scriptKeyNames.Add(KeyboardKey._2, "2");
            scriptKeyNames.Add(KeyboardKey._3, "3");
            scriptKeyNames.Add(KeyboardKey._4, "4");
            scriptKeyNames.Add(KeyboardKey._5, "5");
            scriptKeyNames.Add(KeyboardKey._6, "6");
            scriptKeyNames.Add(KeyboardKey._7, "7");
            scriptKeyNames.Add(KeyboardKey._8, "8");
            scriptKeyNames.Add(KeyboardKey._9, "9");
            scriptKeyNames.Add(KeyboardKey.Minus, "Minus");
            scriptKeyNames.Add(KeyboardKey.Equals, "Equals");
            scriptKeyNames.Add(KeyboardKey.Back, "Back");
            scriptKeyNames.Add(KeyboardKey.Tab, "Tab");
            scriptKeyNames.Add(KeyboardKey.Q, "Q");
            scriptKeyNames.Add(KeyboardKey.W, "W");
            scriptKeyNames.Add(KeyboardKey.E, "E");
            scriptKeyNames.Add(KeyboardKey.R, "R");
            scriptKeyNames.Add(KeyboardKey.T, "T");
            scriptKeyNames.Add(KeyboardKey.Y, "Y");
            scriptKeyNames.Add(KeyboardKey.U, "U");
            scriptKeyNames.Add(KeyboardKey.I, "I");
            scriptKeyNames.Add(KeyboardKey.O, "O");
            scriptKeyNames.Add(KeyboardKey.P, "P");
            // Multi-word keys use spaced names, whereas the constants table uses joined upper-case
            // forms. LeftBracket, for example, becomes "Left Bracket" here but KEY_LBRACKET there.
            scriptKeyNames.Add(KeyboardKey.LeftBracket, "Left Bracket");
            scriptKeyNames.Add(KeyboardKey.RightBracket, "Right Bracket");
            scriptKeyNames.Add(KeyboardKey.Return, "Return");
            scriptKeyNames.Add(KeyboardKey.LeftControl, "Left Control");
            scriptKeyNames.Add(KeyboardKey.A, "A");
            scriptKeyNames.Add(KeyboardKey.S, "S");
            scriptKeyNames.Add(KeyboardKey.D, "D");
            scriptKeyNames.Add(KeyboardKey.F, "F");
            scriptKeyNames.Add(KeyboardKey.G, "G");
            scriptKeyNames.Add(KeyboardKey.H, "H");
            scriptKeyNames.Add(KeyboardKey.J, "J");
            scriptKeyNames.Add(KeyboardKey.K, "K");
            scriptKeyNames.Add(KeyboardKey.L, "L");
            scriptKeyNames.Add(KeyboardKey.SemiColon, "Semi Colon");
            scriptKeyNames.Add(KeyboardKey.Apostrophe, "Apostrohe");
            scriptKeyNames.Add(KeyboardKey.Grave, "Grave");
            scriptKeyNames.Add(KeyboardKey.LeftShift, "Left Shift");
            scriptKeyNames.Add(KeyboardKey.BackSlash, "Back Slash");
            scriptKeyNames.Add(KeyboardKey.Z, "Z");
            scriptKeyNames.Add(KeyboardKey.X, "X");
            scriptKeyNames.Add(KeyboardKey.C, "C");
            scriptKeyNames.Add(KeyboardKey.V, "V");
            scriptKeyNames.Add(KeyboardKey.B, "B");
            scriptKeyNames.Add(KeyboardKey.N, "N");
            scriptKeyNames.Add(KeyboardKey.M, "M");
            scriptKeyNames.Add(KeyboardKey.Comma, "Comma");
            scriptKeyNames.Add(KeyboardKey.Period, "Period");
            scriptKeyNames.Add(KeyboardKey.ForwardSlash, "Forward Slash");
            scriptKeyNames.Add(KeyboardKey.RightShift, "Right Shift");
            scriptKeyNames.Add(KeyboardKey.Space, "Space");
            scriptKeyNames.Add(KeyboardKey.Capital, "Captial");
            scriptKeyNames.Add(KeyboardKey.F1, "F1");
            scriptKeyNames.Add(KeyboardKey.F2, "F2");
            scriptKeyNames.Add(KeyboardKey.F3, "F3");
            scriptKeyNames.Add(KeyboardKey.F4, "F4");
            scriptKeyNames.Add(KeyboardKey.F5, "F5");
            scriptKeyNames.Add(KeyboardKey.F6, "F6");
            scriptKeyNames.Add(KeyboardKey.F7, "F7");
            scriptKeyNames.Add(KeyboardKey.F8, "F8");
            scriptKeyNames.Add(KeyboardKey.F9, "F9");
            scriptKeyNames.Add(KeyboardKey.F10, "F10");
            scriptKeyNames.Add(KeyboardKey.NumLock, "Num Lock");
            scriptKeyNames.Add(KeyboardKey.ScrollLock, "Scroll Lock");
            scriptKeyNames.Add(KeyboardKey.Numpad7, "Numpad 7");
            scriptKeyNames.Add(KeyboardKey.Numpad8, "Numpad 8");
            scriptKeyNames.Add(KeyboardKey.Numpad9, "Numpad 9");
            scriptKeyNames.Add(KeyboardKey.Numpad4, "Numpad 4");
            scriptKeyNames.Add(KeyboardKey.Numpad5, "Numpad 5");
            scriptKeyNames.Add(KeyboardKey.Numpad6, "Numpad 6");
            scriptKeyNames.Add(KeyboardKey.Numpad1, "Numpad 1");
            scriptKeyNames.Add(KeyboardKey.Numpad2, "Numpad 2");
            scriptKeyNames.Add(KeyboardKey.Numpad3, "Numpad 3");
            scriptKeyNames.Add(KeyboardKey.Numpad0, "Numpad 0");
            scriptKeyNames.Add(KeyboardKey.NumpadEnter, "Numpad Enter");
            scriptKeyNames.Add(KeyboardKey.RightControl, "Right Control");
            scriptKeyNames.Add(KeyboardKey.Home, "Home");
            scriptKeyNames.Add(KeyboardKey.Up, "Up");
            scriptKeyNames.Add(KeyboardKey.Left, "Left");
            scriptKeyNames.Add(KeyboardKey.Right, "Right");
            scriptKeyNames.Add(KeyboardKey.End, "End");
            scriptKeyNames.Add(KeyboardKey.Down, "Down");
            scriptKeyNames.Add(KeyboardKey.Insert, "Insert");
            scriptKeyNames.Add(KeyboardKey.Delete, "Delete");
            scriptKeyNames.Add(KeyboardKey.LeftWindows, "Left Windows");
            scriptKeyNames.Add(KeyboardKey.RightWindows, "Right Windows");
            scriptKeyNames.Add(KeyboardKey.BackSpace, "Backspace");
            // The readable names for the numpad operator keys use arithmetic words, so NumpadStar
            // reads "Numpad Multiply" and NumpadSlash reads "Numpad Divide".
            scriptKeyNames.Add(KeyboardKey.NumpadStar, "Numpad Multiply");
            scriptKeyNames.Add(KeyboardKey.LeftAlt, "Left Alt");
            scriptKeyNames.Add(KeyboardKey.CapsLock, "Caps Lock");
            scriptKeyNames.Add(KeyboardKey.NumpadMinus, "Numpad Minus");
            scriptKeyNames.Add(KeyboardKey.NumpadPlus, "Numpad Plus");
            scriptKeyNames.Add(KeyboardKey.NumpadPeriod, "Numpad Period");
            scriptKeyNames.Add(KeyboardKey.NumpadSlash, "Numpad Divide");
            scriptKeyNames.Add(KeyboardKey.RightAlt, "Right Alt");
            scriptKeyNames.Add(KeyboardKey.PageUp, "Page Up");
            scriptKeyNames.Add(KeyboardKey.PageDown, "Page Down");
        }

        /// <summary>
        /// Values are implicit and follow declaration order from zero: None is 0, Escape 1, _0 2,
        /// and so on. Inserting a member in the middle renumbers every member after it, which
        /// changes any numeric value already stored or serialized.
        /// </summary>
        [Serializable]
        public enum KeyboardKey
        {
            /// <summary>
            /// Has no entry in either table, so it always yields the fallbacks, "" and "{None}".
            /// </summary>
            None,
            Escape,
            /// <summary>
            /// A leading underscore makes the digit keys valid identifiers. The tables map them to
            /// plain digits such as "0" and to constants such as KEY_0.
            /// </summary>
            _0,
            _1,
            _2,
            _3,
            _4,
            _5,
            _6,
            _7,
            _8,
            _9,
            Minus,
            Equals,
            Back,
            Tab,
            Q,
            W,
            E,
            R,
            T,
            Y,
            U,
            I,
            O,
            P,
            LeftBracket,
            RightBracket,
            Return,
            LeftControl,
            A,
            S,
            D,
            F,
            G,
            H,
            J,
            K,
            L,
            SemiColon,
            Apostrophe,
            Grave,
            LeftShift,
            BackSlash,
            Z,
            X,
            C,
            V,
            B,
            N,
            M,
            Comma,
            Period,
            ForwardSlash,
            RightShift,
            Space,
            Capital,
            F1,
            F2,
            F3,
            F4,
            F5,
            F6,
            F7,
            F8,
            F9,
            F10,
            NumLock,
            ScrollLock,
            Numpad7,
            Numpad8,
            Numpad9,
            Numpad4,
            Numpad5,
            Numpad6,
            Numpad1,
            Numpad2,
            Numpad3,
            Numpad0,
            NumpadEnter,
            RightControl,
            Home,
            Up,
            /// <summary>
            /// Declared between Up and Left, so its numeric value is Up's value plus one, not the
            /// position it takes in the populate lists.
            /// </summary>
            PageUp,
            Left,
            Right,
            End,
            Down,
            PageDown,
            Insert,
            Delete,
            LeftWindows,
            RightWindows,
            BackSpace,
            LeftAlt,
            CapsLock,
            NumpadStar,
            NumpadMinus,
            NumpadPlus,
            NumpadPeriod,
            NumpadSlash,
            RightAlt
        }
    }
}
