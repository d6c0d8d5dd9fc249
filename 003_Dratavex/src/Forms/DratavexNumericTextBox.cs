/*
 * Provides a right-aligned text box for numbers that lets through only digits, the current
 * culture's separators and negative sign, and backspace. Each text change reparses Text as an int
 * when AllowDecimal is off, or as a float otherwise. The result is stored as NumericValue only
 * when it parses and lies within MinValue..MaxValue, and NumericValueChanged is raised either way.
 * Writing NumericValue goes through the same path: it formats Text, and the TextChanged handler
 * reparses it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Dratavex.Forms
{
    [DefaultProperty("NumericValue")]
    [DefaultEvent("NumericValueChanged")]
    [ToolboxBitmap(typeof(TextBox))]
    public class DratavexNumericTextBox : TextBox
    {
        private Container components;

        public event EventHandler NumericValueChanged; 

        /// <summary>
        /// Last value that parsed and passed the range check; starts at 0 and keeps its old value
        /// while Text is invalid.
        /// </summary>
        private float numberValue;
        private bool allowDecimal;
        /// <summary>
        /// Inclusive bounds; the defaults span the whole float range.
        /// </summary>
        private float maxValue;
        private float minValue;
        private string decimalSeparator;
        private string groupSeparator;
        private string negativeSign;
        private string previousText;
        
        
        public float NumericValue
        {
            get { return numberValue; }
            // Only Text is set here, e.g. 3.7 becomes "3.70" with decimals or "3" without, since
            // the cast truncates toward zero; numberValue changes once the TextChanged handler
            // reparses that text.
            set
            {
                if (allowDecimal)
                {
                    Text = string.Format("{0:F2}", value);
                }
                else
                {
                    Text = string.Format("{0}", (int) value);
                }
            }
        }

        [Category("Behavior")]
        public bool AllowDecimal
        {
            get { return allowDecimal; }
            set { allowDecimal = value; }
        }
        [Category("Behavior")]
        public float MaxValue
        {
            get { return maxValue; }
            set
            {
                // A maximum not above the current minimum is silently ignored, so order matters:
                // with range 0..5, MinValue = 10 is dropped, while MaxValue = 20 then MinValue =
                // 10 gives 10..20.
                if (value > minValue)
                    maxValue = value;
            }
        }
        [Category("Behavior")]
        public float MinValue
        {
            get { return minValue; }
            set
            {
                if (value < maxValue)
                    minValue = value;
            }
        }

        public bool Valid
        {
            // Reparses Text on each read, so reading this also refreshes NumericValue when the
            // text is valid.
            get { return ValueValid(); }
        }

        public DratavexNumericTextBox()
        {
            allowDecimal = true;

            maxValue = float.MaxValue;
            minValue = float.MinValue;

            decimalSeparator = ".";
            groupSeparator = ",";
            negativeSign = "-";

            InitializeComponent();

            TextAlign = HorizontalAlignment.Right;

            // Text is set before TextChanged is hooked, so the initial "0" raises no event.
            Text = "0";
            previousText = Text;
            TextChanged += NumericTextBox_TextChanged;
            Validating += NumericTextBox_Validating;
            NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            groupSeparator = numberFormatInfo.NumberGroupSeparator;
            negativeSign = numberFormatInfo.NegativeSign;
        }

        protected override void Dispose(bool disposing)
        {
            // Clean up any components being used.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        void NumericTextBox_TextChanged(object sender, EventArgs e)
        {
            // The parse result is discarded and the event below fires for every edit, valid or
            // not, so handlers should check Valid before trusting NumericValue.
            ValueValid();

            if (NumericValueChanged != null)
            {
                NumericValueChanged(this, e);
            }
        }

        /// <summary>
        /// Works right to left so earlier insert positions stay valid; e.g. "-1234567.5" has its
        /// decimal at 8 and the sign skipped, gets markers at 5 then 2, and becomes "-1,234,567.5".
        /// </summary>
        private void InsertGroupMarkers(ref string text)
        {
            // Only insert numbers if the number is big enough.
            if (text.Length <= 3)
            {
                return;
            }

            // Get the position of the decimal point. This will depend on whether we are using
            // a decimal part or not.
            int decimalPosition = text.IndexOf(decimalSeparator);

            // If we aren't using a decimal part then the default position is the length of the
            // number.
            if (decimalPosition < 0)
            {
                decimalPosition = text.Length;
            }

            // Check our first character is not a sign.
            int startPosition = 0;
            char firstCharacter = text[0];

            // Only the first character is compared, so this matches a one-character negative sign.
            if (firstCharacter.ToString() == negativeSign)
            {
                startPosition = 1;
            }

            // Insert our group markers at every three interval.
            for (int insertPosition = (decimalPosition - 3); insertPosition > startPosition; insertPosition -= 3)
            {
                // The loop stops at startPosition, so no marker goes before the first digit:
                // "123456" gets one marker at 3, and "-123456" one at 4.
                text = text.Insert(insertPosition, groupSeparator);
            }
        }


        /// <summary>
        /// Raises NumericValueChanged with this control as sender; nothing happens when no handler
        /// is attached.
        /// </summary>
        protected void OnNumericValueChanged(EventArgs e)
        {
            if (NumericValueChanged != null)
            {
                NumericValueChanged(this, e);
            }

        }

        void NumericTextBox_Validating(object sender, CancelEventArgs e)
        {

        }

        private bool IsValueInRange(float value)
        {
            // Both ends are inclusive, so a value equal to MinValue or MaxValue counts as in
            // range.
            return value <= maxValue && value >= minValue;
        }

        private bool ValueValid()
        {
            //// If we are not allowing decimals then try to parse the value as an integer, if that
            //// fails then we can't parse a float so return false.
            if (!AllowDecimal)
            {
                // Integer style with the current culture, so a decimal part or group separator
                // makes this fail; an in-range int is stored as a float.
                if (int.TryParse(Text, out int value))
                {
                    if (IsValueInRange(value))
                    {
                        numberValue = value;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            
            }

            // Float parsing with the current culture accepts decimals, exponents and group
            // separators, e.g. "1,234.5" gives 1234.5 under a culture using those marks; empty
            // text fails.
            if (float.TryParse(Text, out float fvalue))
            {
                if (IsValueInRange(fvalue))
                {
                    numberValue = fvalue;
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            // The base call runs first, so KeyPress subscribers see each key before it is
            // filtered.
            base.OnKeyPress(e);

            // Do not allow anything but numeric input in the key press event.
            NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
            string decimalSeparator = numberFormatInfo.NumberDecimalSeparator;
            string groupSeparator = numberFormatInfo.NumberGroupSeparator;
            string negativeSign = numberFormatInfo.NegativeSign;
            

            string keyInput = e.KeyChar.ToString();

            // char.IsDigit accepts any Unicode decimal digit, not only 0 to 9.
            if (char.IsDigit(e.KeyChar))
            {
                // Digits are OK
                return;
            }
            else if (keyInput.Equals(decimalSeparator))
            {
                // Decimal separators are OK
                return;
            }
            else if (keyInput.Equals(groupSeparator))
            {
                // Group separators are OK
                return;
            }
            else if (keyInput.Equals(negativeSign))
            {
                // Allow the minus sign
                return;
            }

            // Allow the control characters such as backspaces
            if (e.KeyChar == 8)
            {
                return;
            }
            // Any other key, including control characters other than backspace, is marked handled
            // so the TextBox does not insert it.
            e.Handled = true;
        }
    }
}
