/*
 * Wraps a native interaction entity and exposes the interaction attached to it. The getter returns
 * null when none is attached. The setter needs a non-null value, because it reads the value's raw
 * pointer.
 */
namespace Dratavex.Engine
{
	public class InteractionEntity : RenderableEntity
	{
		unsafe private dratavex.InteractionEntity *_rawInteractionEntity;

		unsafe public InteractionEntity( dratavex.InteractionEntity *rawInteractionEntity ) : base( (dratavex.RenderableEntity*)rawInteractionEntity )
		{
			_rawInteractionEntity = rawInteractionEntity;
		}

		unsafe public Interaction Interaction
		{
			get
			{
				dratavex.Interaction* rawInteraction = NativeHelpers.GetEntityInteraction(_rawInteractionEntity);
				if (rawInteraction != null)
					return new Interaction(rawInteraction);
				else
					return null;
			}
			set
			{
				NativeHelpers.SetEntityInteraction( _rawInteractionEntity, value.GetRawInteraction() );
			}
		}
	}
}
