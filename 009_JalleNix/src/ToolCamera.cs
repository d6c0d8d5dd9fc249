using System.Linq;
using Dratavex.Engine;
using Dratavex.Utils;
using Dratavex.Maths;
using Dratavex.Asset;
using UnitDirection = Dratavex.Maths.UnitDirection;
using Trigonometry = Dratavex.Conversion.Angle;


namespace JalleNix
{
	/// <summary>
	///     This class wraps a camera and the Dratavex engine API to provide the functionality
	///     For the tool's fly-around camera.
	/// </summary>
	class ToolCamera
	{
		/// <summary>
		///     Determines how the camera functions
		/// </summary>
		public enum CameraMode
		{
			/// <summary>
			///     Camera rotates around its own axis
			/// </summary>
			Pivot,

			/// <summary>
			///     Camera orbits relative to a point of interest
			/// </summary>
			Orbit
		}
		
		//the minimum distance the camera should ever be from its point of interest
		static float minimumDistanceFromInterestPoint = 1.0f;
		
		//the underlying realtime fly-around camera
		protected FreeCamera engineCamera = (FreeCamera)FreeCamera.Create();
		
		//the point this camera is looking at
		//and the distance it is away from the point
		private Position pointOfInterest;
		private Vector3 rotationAngles;
		private float distance;
		
		//the current camera mode
		private CameraMode cameraMode;

		//the underlying crude obj
		private RenderableEntity cameraEntity;


		/// <summary>
		///     Constructs a free camera.
		/// </summary>
		public ToolCamera()
		{
			cameraMode = ToolCamera.CameraMode.Orbit;

			pointOfInterest = new Position( 0.0f, 0.0f, 0.0f );
			// The angles are in radians; 1.5707964 is pi/2 on X, and together with distance 2000
			// it sets the starting orbit around the origin.
			rotationAngles = new Vector3( 1.5707964f, 0.0f, 0.0f );
			distance = 2000.0f;
			cameraEntity = null;

			// This runs in Orbit mode, so it places the engine camera 2000 units back from the
			// origin along the starting forward axis.
			UpdateInterestPoint();
		}


		/// <summary>
		///     Places the camera relative to the point of interest (orbit mode)
		///     or the point of interest relative to the camera (pivot mode)
		/// </summary>
		private void UpdateInterestPoint()
		{
			Matrix4 tmpOrientation = Matrix4.BuildZXYRotation( rotationAngles );
			// Row3 of the ZXY rotation is used as the forward axis; Strafe uses Row1 and Raise
			// uses Row2 from the same matrix.
			UnitDirection forwardDir = new UnitDirection( tmpOrientation.Row3 );
			Direction rotatedDistance = forwardDir * distance;

			if( cameraMode == CameraMode.Orbit )
			{
				// Orbit keeps the point of interest fixed and places the camera behind it, so the
				// camera sits exactly distance units back along the forward axis.
				engineCamera.Translation = pointOfInterest - rotatedDistance;
			}
			else if( cameraMode == CameraMode.Pivot )
			{
				// Pivot keeps the camera fixed and moves the point of interest, so the point
				// always stays distance units ahead of the camera.
				pointOfInterest = engineCamera.Translation + rotatedDistance;
			}
		}
	
		
		/// <summary>
		///     Updates the camera from the current distance; the argument is not used
		/// </summary>
		private void UpdateInterestPoint( float dist )
		{
			//set the pitch amount
			Matrix4 tmpOrientation = Matrix4.BuildZXYRotation( rotationAngles );
			UnitDirection forwardDir = new UnitDirection( tmpOrientation.Row3 );
			
			// The parameter is ignored, so the offset always comes from the stored distance field.
			Direction offset = forwardDir * distance;
			
			if( cameraMode == CameraMode.Orbit )
			{
				//Orbit mode requires us to adjust the distance
				//to the actual physical location of the camera.
				engineCamera.Translation = pointOfInterest - offset;
			}
			else if( cameraMode == CameraMode.Pivot )
			{
				pointOfInterest = engineCamera.Translation + offset;
			}
		}
		
		
		/// <summary>
		///     Updates the engine cameras internal representation of rotation
		/// </summary>
		private void UpdateEngineCameraRotation()
		{
			// rotationAngles is kept in radians, while the engine camera takes its rotation in
			// degrees.
			Vector3 displayRotation =
				new Vector3( Trigonometry.RadiansToDegrees( rotationAngles.X ),
				             Trigonometry.RadiansToDegrees( rotationAngles.Y ),
				             Trigonometry.RadiansToDegrees( rotationAngles.Z ) );
			
			engineCamera.Rotation = displayRotation;
		}
		
		
		/// <summary>
		///     Sets the camera transformation information for levels loaded
		///     from a level file
		/// </summary>
		public void SetCameraTransformation( Position translation, Vector3 rotation )
		{
			//the distance is reset to its minimum
			distance = minimumDistanceFromInterestPoint;
			
			//store the rotation in radians
			rotationAngles = new Vector3( Trigonometry.DegreesToRadians( rotation.X ),
			                              Trigonometry.DegreesToRadians( rotation.Y ),
			                              Trigonometry.DegreesToRadians( rotation.Z ) );
			
			Matrix4 tmpOrientation = Matrix4.BuildZXYRotation( rotationAngles );
			UnitDirection forwardDir = new UnitDirection( tmpOrientation.Row3 );
			// Distance has just been reset to the minimum of 1, so the point of interest lands one
			// unit ahead of the loaded position.
			Direction rotatedDistance = forwardDir * distance;
			
			// The position is set directly instead of through UpdateInterestPoint, so the loaded
			// translation is kept whatever the current mode.
			engineCamera.Translation = translation;
			
			pointOfInterest = translation + rotatedDistance;
			UpdateEngineCameraRotation();
		}
		
		
		/// <summary>
		///     Moves the camera along its forward axis in pivot mode
		/// </summary>
		public void Project( float amount )
		{
			// Project, Strafe and Raise do nothing in Orbit mode; there the camera only moves
			// through PointOfInterest, RotationAngles or Distance.
			if( cameraMode == CameraMode.Pivot )
			{
				Matrix4 tmpOrientation = Matrix4.BuildZXYRotation( rotationAngles );
				UnitDirection forwardDir = new UnitDirection( tmpOrientation.Row3 );
				Direction offset = forwardDir * amount;
				
				// The camera moves first and the point of interest is then recomputed from the new
				// position, so the gap stays at distance.
				engineCamera.Translation += offset;
				
				//move point of interest by the specified direction
				pointOfInterest = engineCamera.Translation + ( forwardDir * distance );
			}
		}


		/// <summary>
		///     Strafes the camera left and right in pivot mode
		/// </summary>
		public void Strafe( float amount )
		{
			if( cameraMode == CameraMode.Pivot )
			{
				Matrix4 tmpOrientation = Matrix4.BuildZXYRotation( rotationAngles );
		
				UnitDirection offset = new UnitDirection( (Vector3)tmpOrientation.Row1 );
				Direction amountToStrafe = offset * amount;
			
				engineCamera.Translation += amountToStrafe;
				// The point of interest is placed along the forward axis, so after a strafe it
				// still lies straight ahead.
				pointOfInterest = engineCamera.Translation + ( new UnitDirection( tmpOrientation.Row3 ) * distance );
			}
		}
		
		
		/// <summary>
		///     Raises the camera up and down in pivot mode
		/// </summary>
		public void Raise( float amount )
		{
			//raise the camera in its own mode, from its positive Y axis
			if( cameraMode == CameraMode.Pivot )
			{
				Matrix4 tmpOrientation = Matrix4.BuildZXYRotation( rotationAngles );
				UnitDirection forwardDir = new UnitDirection( (Vector3)tmpOrientation.Row2 );
				Direction rotatedAmount = forwardDir * amount;
			
				engineCamera.Translation += rotatedAmount;
				// As in Strafe, the point of interest is placed along the forward axis rather than
				// the up axis.
				pointOfInterest = engineCamera.Translation + ( new UnitDirection( tmpOrientation.Row3 ) * distance );
			}
		}


		/// <summary>
		///     The engines underlying fly-around camera
		/// </summary>
		public FreeCamera EngineCamera
		{
			get
			{
				return engineCamera;
			}
		}


		/// <summary>
		///     Gets/Sets cameras point of focus for next frame
		/// </summary>
		public Position PointOfInterest
		{
			get
			{
				return pointOfInterest;
			}

			set
			{
				pointOfInterest = value;
				UpdateInterestPoint();
			}
		}


		/// <summary>
		///     Gets/Sets cameras heading values for next frame
		/// </summary>
		public Vector3 RotationAngles
		{
			get
			{
				return rotationAngles;
			}

			set
			{
				rotationAngles = value;
				
				// The engine rotation is updated before the position so both follow the new angles
				// in the same call.
				UpdateEngineCameraRotation();
				UpdateInterestPoint();
			}
		}


		/// <summary>
		///     Gets underlying heading rotation
		/// </summary>
		public Vector3 Rotation
		{
			get
			{
				return engineCamera.Rotation;
			}
		}


		/// <summary>
		///     Gets/Sets the next camera distance from point of interest
		/// </summary>
		public float Distance
		{
			get
			{
				return distance;
			}

			set
			{
				//hang onto this new attribute, and bound check it
				distance = value;
				// Values below the minimum are raised to 1, so the camera never reaches the point
				// of interest and the offset never becomes zero or negative.
				distance = Clipper.ClipValueToLowerBound
					( distance, minimumDistanceFromInterestPoint );
				
				//when we move the distance around, it will adjust
				//our point of interest which then will basically
				//rotate us around a central focus.
				UpdateInterestPoint();
			}
		}


		/// <summary>
		///     Gets the camera entity
		/// </summary>
		public RenderableEntity CameraEntity
		{
			get
			{
				return cameraEntity;
			}
		}


		/// <summary>
		///     Gets/Sets the camera position
		/// </summary>
		public Position Translation
		{
			get
			{
				return engineCamera.Translation;
			}

			set
			{
				// This sets only the engine camera; the point of interest is not updated until the
				// next call that recomputes it.
				engineCamera.Translation = value;
			}
		}


		/// <summary>
		///     Gets/Sets whether the camera should be in pivot mode
		/// </summary>
		public CameraMode CurrentCameraMode
		{
			get
			{
				return cameraMode;
			}

			set
			{
				// Changing the mode moves nothing; the new mode takes effect on the next update.
				cameraMode = value;
			}
		}
	}
}
