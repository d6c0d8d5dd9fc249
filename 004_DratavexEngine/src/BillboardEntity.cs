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
				return Module1.IsBillboardHit( _rawBillboardEntity );
			}
			set
			{
				Module1.SetBillboardHit( _rawBillboardEntity, value );
			}
		}

		/// <summary>
		/// Each read wraps the native billboard in a new Billboard, so disposing that object
		/// destroys the billboard still attached to this entity.
		/// </summary>
		unsafe public Billboard Billboard
		{
			get
			{
				return new Billboard( (dratavex.Resource*)Module1.GetBillboard( _rawBillboardEntity ) );
			}
			set
			{
				Module1.SetBillboard( _rawBillboardEntity, value.GetRawBillboard() );
			}
		}
	}
}
