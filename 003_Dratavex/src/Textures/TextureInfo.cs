#region Using Directives

using System.Runtime.CompilerServices;

#endregion

namespace Dratavex.Textures
{
	public class TextureInfo
	{
#if ! JVC
		[MethodImpl(MethodImplOptions.NoInlining)]
#endif
		internal TextureInfo(int width, int height)
		{
			Width = width;
			Height = height;
		}


		private int m_width;
		private int m_height;


		public int Width
		{
#if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
#endif
			get
			{
				return m_width;
			}
#if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
#endif
			private set
			{
				m_width = value;
			}
		}
		
		public int Height
		{
#if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
#endif
			get
			{
				return m_height;
			}
#if ! JVC
			[MethodImpl(MethodImplOptions.NoInlining)]
#endif
			private set
			{
				m_height = value;
			}
		}
	}
}
