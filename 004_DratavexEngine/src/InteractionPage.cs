/*
 * Wraps a native interaction page without making it a resource. Names come from native string
 * objects through GetStringChars, and Controls builds fresh wrappers by index. PageLayout resolves
 * the page's layout by looking up LayoutName in LayoutContainer, so the two names must agree.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Dratavex.Utils;
namespace Dratavex.Engine
{
	public class InteractionPage
	{
		unsafe private dratavex.InteractionPage *_rawInteractionPage;

		unsafe public InteractionPage( dratavex.InteractionPage *rawInteractionPage )
		{
			_rawInteractionPage = rawInteractionPage;
		}

		unsafe public string Name
		{
			get
			{
				return new string( NativeHelpers.GetStringChars( NativeHelpers.GetPageName( _rawInteractionPage ) ) );
			}
		}

		unsafe public List<PageControl> Controls
		{
			get
			{
				List<PageControl> controls = null;
				PageControl tempControl = null;
				controls = new List<PageControl>();
				// The native control count is queried again on each pass, and a page with no
				// controls gives an empty list.
				for( uint currentControlIndex=0; currentControlIndex<NativeHelpers.GetPageControlCount( _rawInteractionPage ); currentControlIndex++ )
				{
					tempControl = new PageControl( NativeHelpers.GetPageControlAt( _rawInteractionPage, currentControlIndex ) );
					controls.Add( tempControl );
				}
				return controls;
			}
		}

		public unsafe bool Static
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsPageStatic( _rawInteractionPage );
			}
		}

		unsafe public string LayoutName
		{
			get
			{
				return new string( NativeHelpers.GetStringChars( NativeHelpers.GetPageLayoutName( _rawInteractionPage ) ) );
			}
		}

		public Layout PageLayout
		{
			get
			{
				// Each read performs a new lookup by the current layout name.
				Layout temp = LayoutContainer.GetLayout( LayoutName );
				return temp;
			}
		}
	}
}
