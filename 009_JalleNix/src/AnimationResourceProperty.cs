using System;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Dratavex.IO;

using Dratavex.Resource;

namespace JalleNix
{
	[Serializable]
    public class AnimationResourceProperty : NodeProperty, ISerializable
	{
        public const uint CurrentVersion = 1;

        /// <summary>
        /// The event is marked non-serialized so subscribers are not saved with the property.
        /// </summary>
        [field: NonSerialized]
        public event AnimationResourceChanged OnAnimationResourceChanged;

        Guid selectedResourceGuid;

        [MethodImpl( MethodImplOptions.NoInlining )]
        public AnimationResourceProperty( String name ) :
            base( name, "Animation Resource", false )
		{
            selectedResourceGuid = Guid.Empty;
		}

		/// <summary>
		/// This is the deserializing constructor for the class.
		/// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public AnimationResourceProperty( SerializationInfo info, StreamingContext context )
		{
            uint readVersion = info.GetUInt32( "versionNumber" );

            // Only versions from 1 up to CurrentVersion load; data written by a newer format
            // throws instead of being misread.
            if ( readVersion < 1 || readVersion > CurrentVersion )
            {
                throw new ApplicationException( "encountered unsupported version in AnimationResourceProperty" );
            }

            name = info.GetString( "name" );
            customDraw = info.GetBoolean( "customDraw" );
            propertyName = info.GetString( "propertyName" );
            // The GUID is read with GetValue and a cast because SerializationInfo has no typed
            // getter for Guid.
            selectedResourceGuid = ( Guid )info.GetValue( "selectedResourceGuid", typeof( Guid ) );
		}

		/// <summary>
		/// Serialization stuff to complement the deserializing constructor.
		/// </summary>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
            // The keys written here must match the names read by the deserializing constructor.
            info.AddValue( "versionNumber", ( uint )CurrentVersion );
            info.AddValue( "name", name );
            info.AddValue( "customDraw", customDraw );
            info.AddValue( "propertyName", propertyName );
            info.AddValue( "selectedResourceGuid", selectedResourceGuid );
		}

        #region NodeProperty member functions
        [MethodImpl( MethodImplOptions.NoInlining )]
        public override DialogResult Edit()
		{
			DialogResult retVal;
            using( AnimationResourcePropertyForm f = new AnimationResourcePropertyForm( this ) )
			{
                retVal = f.ShowDialog();
                if ( retVal == DialogResult.OK )
                {
                    //update the data in the property etc...
                    selectedResourceGuid = f.SelectedResourceGuid;
                    
                    // fire change
                    OnAnimationResourceChanged( MainForm.AnimationPackagePair.GetResourceEntry( selectedResourceGuid ).Name );
                }
                else if( selectedResourceGuid != Guid.Empty )
                {
                    // We either clicked 'clear' or 'Cancel'
                    // we need to check if clicked cancel but previously had a valid setting.It is possible that we
                    // deleted a model package while the dialog was open, and our value is therefore invalid. If so
                    // clear the value.
                    if ( !MainForm.AnimationPackagePair.ResourceExists( selectedResourceGuid ) )
                    {
                        // A cleared reference changes saved scene data, so the scene is marked
                        // dirty to get it saved again.
                        selectedResourceGuid = Guid.Empty;

                        MainForm.TheMainForm.MarkCurrentSceneDirty( true );
                    }
                }
            }
            return retVal;
		}

        [MethodImpl( MethodImplOptions.NoInlining )]
        public override void RemoveDeadReferences()
        {
            // if it contains a guid, check it still exists
            if ( selectedResourceGuid != Guid.Empty )
            {
                // else see if it exists in the associated resourcepackagepair
                if ( !MainForm.AnimationPackagePair.ResourceExists( selectedResourceGuid ) )
                {
                    // if not, get rid of it
                    selectedResourceGuid = Guid.Empty;
                }
            }
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
		public override string ToString()
		{
            // The name lookup assumes the GUID still exists; RemoveDeadReferences clears GUIDs of
            // deleted resources beforehand.
            if ( selectedResourceGuid != Guid.Empty )
            {
                return ( MainForm.AnimationPackagePair.GetResourceEntry( selectedResourceGuid ).Name );
            }
            return "{None}";
		}

        public Guid SelectedResourceGuid
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get { return selectedResourceGuid; }
            [MethodImpl( MethodImplOptions.NoInlining )]
            set { selectedResourceGuid = value; }
        }
        #endregion

        #region Delegate
        public delegate void AnimationResourceChanged( string newAnimationResource );
        #endregion
	}
}
