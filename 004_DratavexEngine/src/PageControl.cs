/*
 * Wraps one native page control. It reports the control's type and its names, and it can export
 * the control as one line in an interaction file. Type is a direct numeric cast of the native
 * control type. Export chooses one of three line shapes from that type, and item controls also
 * name their list's layout element.
 */
using System;
using Dratavex.Utils;
namespace Dratavex.Engine
{
	public class PageControl
	{
		/// <summary>
		/// These numbers must equal the native control type codes, because Type casts the native
		/// value straight to this enum.
		/// </summary>
		public enum ControlType
		{
			StopButton = 14,
			CloseButton = 13,
			NextButton = 12,
			BackButton = 11,
			StringListItem = 10,
			SpriteItem = 9,
			StringItem = 8,
			StringList = 7,
			SpriteSlot = 6,
			StringSlot = 5,
			SpriteOption = 4,
			StringOption = 3,
			Sprite = 2,
			Undefined = 0,
			String = 1
		};

		unsafe private dratavex.PageControl *_rawPageControl;

		unsafe public PageControl( dratavex.PageControl *rawPageControl )
		{
			_rawPageControl = rawPageControl;
		}

		public unsafe PageControl.ControlType Type
		{
			get
			{
				// A native code missing from the enum produces an unnamed value, which the export
				// method then rejects.
				return (PageControl.ControlType)NativeHelpers.GetControlType( (dratavex.Control*)_rawPageControl );
			}
			set
			{
			}
		}

		unsafe public string ControlName
		{
			get
			{
				return new string(NativeHelpers.GetControlName( (dratavex.Control*)_rawPageControl ));
			}
		}

		unsafe public string LayoutElementName
		{
			get
			{
				return new string(NativeHelpers.GetStringChars( NativeHelpers.GetPageControlLayoutElementName( _rawPageControl ) ));
			}
		}

		unsafe public PageControl List
		{
			get
			{
				// A null native list pointer gives null. Otherwise the native getter is called a
				// second time to build the wrapper.
				if ( NativeHelpers.GetPageControlList( _rawPageControl ) != null )
					return new PageControl( NativeHelpers.GetPageControlList( _rawPageControl ) );
				else
					return null;
			}
		}

		unsafe public PageControl Slot
		{
			get
			{
				if ( NativeHelpers.GetPageControlList( _rawPageControl ) != null )
					return new PageControl( NativeHelpers.GetPageControlList( _rawPageControl ) );
				else
					return null;
			}
		}

		override public string ToString()
		{
			return LayoutElementName;
		}

		public void ExportToInteractionFile(HierarchicalTextWriter writer)
		{
			// A String control with layout element "Title" and control name "caption" writes:
			// String "Title" "caption".
			switch (Type)
			{
				case ControlType.String:
				case ControlType.Sprite:
				case ControlType.StringOption:
				case ControlType.SpriteOption:
				{
					writer.WriteLine(String.Format("{0} \"{1}\" \"{2}\"", Type.ToString(), LayoutElementName, ControlName));
					break;
				}
				case ControlType.StringSlot:
				case ControlType.SpriteSlot:
				case ControlType.StringList:
				case ControlType.BackButton:
				case ControlType.NextButton:
				case ControlType.CloseButton:
				case ControlType.StopButton:
				{
					// Slots, lists and buttons write only the type and their layout element name.
					writer.WriteLine(String.Format("{0} \"{1}\"", Type.ToString(), LayoutElementName));
					break;
				}
				case ControlType.StringItem:
				case ControlType.SpriteItem:
				case ControlType.StringListItem:
				{
					// List must be non-null here, or reading its LayoutElementName throws a
					// NullReferenceException.
					writer.WriteLine(String.Format("{0} \"{1}\" \"{2}\" \"{3}\"", Type.ToString(), LayoutElementName, ControlName, List.LayoutElementName));
					break;
				}
				default:
				{
					// Reached for Undefined and for any unnamed code, so export stops at the first
					// such control.
					throw new ApplicationException(String.Format("Unknown control type {0}", Type.ToString()));
				}
			}
		}
	}
}
