using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace JalleNix
{
  /// <summary>
  /// Provides keyboard information.
  /// </summary>
  public class KeyboardInfo
  {
    /// <summary>
    /// Returns the key state.
    /// </summary>
	  [DllImport("user32")]
	  private static extern short GetKeyState(int vKey);

    /// <summary>
    /// Private constructor to prevent instantiation.
    /// </summary>
    private KeyboardInfo() 
    {
    }

    /// <summary>
    /// Gets the state of the given Key.
    /// </summary>
    public static KeyStateInfo GetKeyState(Keys key)
    {
      // GetKeyState packs the key state into a 16-bit value: the sign bit is set while the key is
      // down, and bit 0 is set while a toggle key such as Caps Lock is on.
      short keyState;
      try
      {
        keyState = GetKeyState((int)key);
      }
      catch (System.EntryPointNotFoundException)
      {
        // No user32 off Windows: a modifier key's down state comes from the form library, and no
        // key reads as toggled.
        Keys modifier = key == Keys.ShiftKey ? Keys.Shift : key == Keys.ControlKey ? Keys.Control : key == Keys.Menu ? Keys.Alt : Keys.None;
        keyState = (short)(modifier != Keys.None && (Control.ModifierKeys & modifier) == modifier ? -128 : 0);
      }
      int lowBit = Low(keyState);
      bool isToggled = (lowBit == 1);
      int highBit = High(keyState);
      bool isPressed = (highBit == 1);

      return new KeyStateInfo(key, isPressed, isToggled);
    }

    /// <summary>
    /// Returns the left hand bit of the given value.
    /// </summary>
    private static int High(int keyState)
    {
      // Once widened to int, a negative short keeps its sign, so shifting right by 16 gives -1;
      // masking with 1 turns that into 1. A key that is down, e.g. 0xFF81 (-127), gives 1; an up
      // key gives 0.
      if (keyState < 0)
      {
        return (keyState >> 16) & 1;
      }
      return keyState >> 16;
    }

    /// <summary>
    /// Returns the right hand bit of the given value.
    /// </summary>
    private static int Low(int keyState)
    {
      // Only bit 0 matters, so a value of 1 (toggled, key up) and -127 (toggled, key down) both
      // give 1.
      return keyState & 0x1;
    }
  }

  /// <summary>
  /// Holds information about the state of the given key.
  /// </summary>
  public struct KeyStateInfo
  {
    // Holds the key code of the key
    private Keys key;
    // Flag to indicate that the key is pressed
    private bool isPressed;
    // Flag to indicate that the key is toggled
    private bool isToggled;

    /// <summary>
    /// Initialises the class
    /// </summary>
    public KeyStateInfo(Keys key, bool isPressed, bool isToggled)
    {
      this.key = key;
      this.isPressed = isPressed;
      this.isToggled = isToggled;
    }

    /// <summary>
    /// Provides default key state.
    /// </summary>
    public static KeyStateInfo Default
    {
      // Keys.None with both flags false stands for "no key".
      get { return new KeyStateInfo(Keys.None, false, false); }
    }

    /// <summary>
    /// The key whose state is described
    /// </summary>
    public Keys Key
    {
      get { return key; }
    }

    /// <summary>
    /// Indicates that the key is pressed
    /// </summary>
    public bool IsPressed
    {
      get { return isPressed; }
    }

    /// <summary>
    /// Indicates that the key is toggled
    /// </summary>
    public bool IsToggled
    {
      get { return isToggled; }
    }
  }

}
