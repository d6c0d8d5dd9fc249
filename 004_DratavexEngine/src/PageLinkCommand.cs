/*
 * Wraps one native page-link command. It reads the command's type, its target page and two name
 * strings, and it exports the command as interaction-file lines. Type is a direct numeric cast of
 * the native command type. Export dispatches on that type to one of four writers: a page block
 * with nested controls, a bare type, a type with one name, or a type with two names.
 */
using System;
using Dratavex.Utils;
namespace Dratavex.Engine
{
	public class PageLinkCommand
	{
		/// <summary>
		/// These numbers must equal the native command codes, since Type casts the native value
		/// directly.
		/// </summary>
		public enum CommandType
		{
			Function = 17,
			Page = 0,
			CloseInventory = 16,
			OpenInventory = 15,
			DisablePage = 14,
			EnablePage = 13,
			PageRemoveControl = 12,
			PageRestoreControl = 11,
			RemoveControl = 10,
			RestoreControl = 9,
			PageDisableControl = 8,
			PageEnableControl = 7,
			DisableControl = 6,
			EnableControl = 5,
			RemoveStatic = 4,
			Return = 3,
			Exit = 2,
			Goto = 1,
			Unknown = 18,
		};
		unsafe private dratavex.PageLinkCommand *_rawCommand;
		
		unsafe public PageLinkCommand( dratavex.PageLinkCommand *rawCommand )
		{
			_rawCommand = rawCommand;
		}

		public unsafe PageLinkCommand.CommandType Type
		{
			get
			{
				return (PageLinkCommand.CommandType)NativeHelpers.GetCommandType( _rawCommand );
			}
		}

		unsafe public InteractionPage Page
		{
			get
			{
				InteractionPage temp = null;
				// A command without a page yields null rather than a wrapper around a null
				// pointer.
				dratavex.InteractionPage* rawPage = NativeHelpers.GetCommandPage( _rawCommand );
				if ( rawPage != null )
					temp = new InteractionPage( rawPage );
				else
					temp = null;
				return temp;
			}
		}

		unsafe public string CommandName
		{
			get
			{
				return new string( NativeHelpers.GetStringChars( NativeHelpers.GetCommandName( _rawCommand ) ) );
			}
		}

		unsafe public string CommandName2
		{
			get
			{
				return new string( NativeHelpers.GetStringChars( NativeHelpers.GetCommandName2( _rawCommand ) ) );
			}
		}

		override public string ToString()
		{
			string retstr;
			retstr = null;
			// Page and Function commands append a quoted name. A Page command whose page is null
			// throws here, when Page.Name is read.
			if ( Type == PageLinkCommand.CommandType.Page )
				retstr = String.Format( "{0} \"{1}\"", Type.ToString(), Page.Name );
			else if ( Type == PageLinkCommand.CommandType.Function )
				retstr = String.Format( "{0} \"{1}\"", Type.ToString(), CommandName );
			else
				retstr = Type.ToString();
			return retstr;
		}

		public void ExportToInteractionFile( HierarchicalTextWriter writer )
		{
			// Goto, Return, Unknown and any unnamed code reach the default branch and throw.
			switch ( Type )
			{
				case CommandType.Page:
				{
					ExportPageToInteractionFile( writer );
					break;
				}
				case CommandType.Exit:
				case CommandType.OpenInventory:
				case CommandType.CloseInventory:
				{
					ExportSimpleCommandToInteractionFile( writer );
					break;
				}
				case CommandType.RemoveStatic:
				case CommandType.EnablePage:
				case CommandType.DisablePage:
				case CommandType.Function:
				{
					// RemoveStatic, EnablePage, DisablePage and Function write the type followed
					// by CommandName in quotes.
					ExportSingleCommandToInteractionFile( writer );
					break;
				}
				case CommandType.EnableControl:
				case CommandType.DisableControl:
				case CommandType.PageEnableControl:
				case CommandType.PageDisableControl:
				case CommandType.RestoreControl:
				case CommandType.RemoveControl:
				case CommandType.PageRestoreControl:
				case CommandType.PageRemoveControl:
				{
					// Control commands write two quoted names, for example: EnableControl "first"
					// "second".
					ExportDualCommandToInteractionFile( writer );
					break;
				}
				default:
				{
					throw new ApplicationException(String.Format("Unknown command type {0}", Type.ToString() ) );
				}
			}
		}

		/// <summary>
		/// Every read of Page creates a new wrapper from the native pointer, and this method reads
		/// it several times, so the command must have a non-null page.
		/// </summary>
		private void ExportPageToInteractionFile( HierarchicalTextWriter writer )
		{
			PageControl control = null;
			// A static page is written with the StaticPage keyword and any other page with Page.
			// Both are followed by the page name and the layout name.
			if ( Page.Static )
				writer.WriteLine( String.Format("StaticPage \"{0}\" \"{1}\"", Page.Name, Page.LayoutName ) );
			else
				writer.WriteLine( String.Format("Page \"{0}\" \"{1}\"", Page.Name, Page.LayoutName ) );
			writer.WriteLine( "{" );
			// The page's controls are written one level deeper, between braces. The level is
			// restored before the closing brace.
			writer.NestedLevel++;
			foreach ( PageControl loopIterator in Page.Controls )
			{
				control = (PageControl)loopIterator;
				control.ExportToInteractionFile( writer );
			}
			writer.NestedLevel--;
			writer.WriteLine( "}" );
		}

		private void ExportSimpleCommandToInteractionFile( HierarchicalTextWriter writer )
		{
			writer.WriteLine( String.Format("{0}", Type.ToString() ) );
		}

		private void ExportSingleCommandToInteractionFile( HierarchicalTextWriter writer )
		{
			writer.WriteLine( String.Format("{0} \"{1}\"", Type.ToString(), CommandName ) );
		}

		private void ExportDualCommandToInteractionFile( HierarchicalTextWriter writer )
		{
			writer.WriteLine( String.Format("{0} \"{1}\" \"{2}\"", Type.ToString(), CommandName, CommandName2 ) );
		}
	}
}
