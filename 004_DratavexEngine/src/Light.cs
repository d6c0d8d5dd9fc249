/*
 * Wraps a native light as an entity and maps its kind, main-light flag, direction and colours.
 * Type translates between the managed enum and the native kinds by name rather than by number,
 * because the two numberings need not match. Each colour channel setter reads the other two
 * channels and writes all three back in one native call.
 */
using System;
using System.Runtime.InteropServices;
namespace Dratavex.Engine
{
	public class Light : Entity
	{
		/// <summary>
		/// These values are never cast to or from native kinds; each one is matched explicitly in
		/// Type.
		/// </summary>
		public enum LightType
		{
			Spot = 2,
			Directional = 0,
			Unknown = 3,
			Point = 1,
		};
		unsafe private dratavex.Light *_rawLight;

		unsafe public Light( dratavex.Light *rawLight ) : base( (dratavex.Entity*)rawLight )
		{
			_rawLight = rawLight;
		}

		public unsafe Light.LightType Type
		{
			get
			{
				// Unknown is returned for any native kind other than directional, point or spot.
				LightType temp = LightType.Unknown;
				if ( NativeHelpers.GetLightKind( _rawLight ) == dratavex.Light.Type.DIRECTIONAL )
					temp = LightType.Directional;
				else if ( NativeHelpers.GetLightKind( _rawLight ) == dratavex.Light.Type.POINT )
					temp = LightType.Point;
				else if ( NativeHelpers.GetLightKind( _rawLight ) == dratavex.Light.Type.SPOT )
					temp = LightType.Spot;
				return temp;
			}
			set
			{
				// Setting Unknown matches no branch, so the native kind stays unchanged.
				if ( value == LightType.Directional )
					NativeHelpers.SetLightKind( _rawLight, dratavex.Light.Type.DIRECTIONAL );
				else if ( value == LightType.Point )
					NativeHelpers.SetLightKind( _rawLight, dratavex.Light.Type.POINT );
				else if ( value == LightType.Spot )
					NativeHelpers.SetLightKind( _rawLight, dratavex.Light.Type.SPOT );
			}
		}

		public unsafe bool IsMain
		{
			[return: MarshalAs( UnmanagedType.U1 )]
			get
			{
				return NativeHelpers.IsMainLight( _rawLight );
			}
			[param: MarshalAs( UnmanagedType.U1 )]
			set
			{
				NativeHelpers.SetMainLight( _rawLight, value );
			}
		}

		/// <summary>
		/// The direction components are read from the native light position block at indices 0 to
		/// 2, and they cannot be set.
		/// </summary>
		public unsafe float DirectionX
		{
			get
			{
				return ((float*)NativeHelpers.GetLightPosition( _rawLight ))[0];
			}
		}

		public unsafe float DirectionY
		{
			get
			{
				return ((float*)NativeHelpers.GetLightPosition( _rawLight ))[1];
			}
		}

		public unsafe float DirectionZ
		{
			get
			{
				return ((float*)NativeHelpers.GetLightPosition( _rawLight ))[2];
			}
		}

		public unsafe float DiffuseR
		{
			get
			{
				return ((float*)NativeHelpers.GetDiffuseColour( _rawLight ) )[0];
			}
			set
			{
				// The other two channels are read first and all three are written back. Setting
				// 0.5 on a colour of (0.2, 0.3, 0.4) stores (0.5, 0.3, 0.4).
				NativeHelpers.SetDiffuseColour( _rawLight, value, DiffuseG, DiffuseB );
			}
		}

		public unsafe float DiffuseG
		{
			get
			{
				return ((float*)NativeHelpers.GetDiffuseColour( _rawLight ) )[1];
			}
			set
			{
				NativeHelpers.SetDiffuseColour( _rawLight, DiffuseR, value, DiffuseB );
			}
		}

		public unsafe float DiffuseB
		{
			get
			{
				return ((float*)NativeHelpers.GetDiffuseColour( _rawLight ) )[2];
			}
			set
			{
				NativeHelpers.SetDiffuseColour( _rawLight, DiffuseR, DiffuseG, value );
			}
		}

		public unsafe float SpecularR
		{
			get
			{
				return ((float*)NativeHelpers.GetSpecularColour( _rawLight ) )[0];
			}
			set
			{
				// The specular setters follow the same read-two, write-three pattern as the
				// diffuse ones.
				NativeHelpers.SetSpecularColour( _rawLight, value, SpecularG, SpecularB );
			}
		}

		public unsafe float SpecularG
		{
			get
			{
				return ((float*)NativeHelpers.GetSpecularColour( _rawLight ) )[1];
			}
			set
			{
				NativeHelpers.SetSpecularColour( _rawLight, SpecularR, value, SpecularB );
			}
		}

		public unsafe float SpecularB
		{
			get
			{
				return ((float*)NativeHelpers.GetSpecularColour( _rawLight ) )[2];
			}
			set
			{
				NativeHelpers.SetSpecularColour( _rawLight, SpecularR, SpecularG, value );
			}
		}
	}
}
