/*
 * Describes a texture by file name plus optional sampling settings, where null means a setting was
 * left unset. GetPathname resolves the name against the application's startup folder. CompareTo
 * orders textures by name and then by each setting in declaration order, using Cmp so that set
 * values sort before unset ones. Guid takes no part in the comparison.
 */
using System;
using System.IO;

namespace Dratavex.Materials
{
	[Serializable]
	public struct Texture : IComparable
	{
		#region FilterMode enum

		public enum FilterMode
		{
			NONE,
			POINT,
			LINEAR,
			ANISOTROPIC,
			PYRAMIDALQUAD,
			GAUSSIANQUAD
		};

		#endregion
		#region AddressMode enum

		public enum AddressMode
		{
			WRAP,
			CLAMP,
			MIRROR,
			BORDER,
			MIRRORONCE
		};

		#endregion

		// D3D Types
		public int? MipMaps;
		public FilterMode? MagFilter;
		public FilterMode? MinFilter;
		public FilterMode? MipFilter;

		public AddressMode? AddressU;
		public AddressMode? AddressV;
		public AddressMode? AddressW;
		public uint? BorderColour;

		public string Name;

		public Guid Guid;

		/// <summary>
		/// Path.Combine returns Name unchanged when it is already rooted, so an absolute name
		/// bypasses the startup folder.
		/// </summary>
		public string GetPathname()
		{
			string searchPath = Path.Combine( System.Windows.Forms.Application.StartupPath, Name );

			return searchPath;

		}
		/// <summary>
		/// The first difference decides the result. For equal names, MipMaps 4 against an unset
		/// MipMaps gives -1 from Cmp, and later fields are never checked. obj must be a boxed
		/// Texture, since null or another type throws on the cast.
		/// </summary>
		public int CompareTo( object obj )
		{
			int result;
			Texture other = (Texture)obj;
			
			if( ( result = Name.CompareTo(other.Name) ) != 0 ) return result;
			if( ( result = Cmp( MipMaps, other.MipMaps ) ) != 0 ) return result;
			if( ( result = Cmp( MagFilter, other.MagFilter ) ) != 0 ) return result;
			if( ( result = Cmp( MinFilter, other.MinFilter ) ) != 0 ) return result;
			if( ( result = Cmp( MipFilter, other.MipFilter ) ) != 0 ) return result;
			if( ( result = Cmp( AddressU, other.AddressU ) ) != 0 ) return result;
			if( ( result = Cmp( AddressV, other.AddressV ) ) != 0 ) return result;
			if( ( result = Cmp( AddressW, other.AddressW ) ) != 0 ) return result;
			if( ( result = Cmp( BorderColour, other.BorderColour ) ) != 0 ) return result;
			return 0;
		}

		/// <summary>
		/// Nulls sort after values: a set left before an unset right gives -1, an unset left after a
		/// set right gives 1, and two unset values give 0.
		/// </summary>
		public int Cmp<T>( T? left, T? right )
			where T : struct, IComparable
		{
			if (left.HasValue)
			{
				if (right.HasValue)
					return left.Value.CompareTo(right.Value);
				return -1;
			}
			return right.HasValue ? 1 : 0;
		}
	}
}
