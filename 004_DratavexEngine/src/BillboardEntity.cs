/*
 * Wraps a native billboard entity so its hit flag and its billboard resource can be read and set
 * through native helpers. Reading Billboard builds a new wrapper on every call.
 */
namespace Dratavex.Engine
{
	public class BillboardEntity : RenderableEntity
	{
		unsafe private dratavex.BillboardEntity *_rawBillboardEntity;

		unsafe public BillboardEntity( dratavex.BillboardEntity *rawBillboardEntity ) : base( (dratavex.RenderableEntity*)rawBillboardEntity )
		{
			_rawBillboardEntity = rawBillboardEntity;
		}

		/// <summary>
		/// Whether the billboard entity is in its hit state.
		/// </summary>
		unsafe public bool Hit
		{
			get
			{
				return NativeHelpers.IsBillboardHit( _rawBillboardEntity );
			}
			set
			{
				NativeHelpers.SetBillboardHit( _rawBillboardEntity, value );
			}
		}

		unsafe public Billboard Billboard
		{
			get
			{
				return new Billboard( (dratavex.Resource*)NativeHelpers.GetBillboard( _rawBillboardEntity ) );
			}
			set
			{
				// value must not be null, because its raw billboard pointer is read.
				NativeHelpers.SetBillboard( _rawBillboardEntity, value.GetRawBillboard() );
			}
		}
	}
}
