// Stand-in for the native 3D engine (C++): the engine functions the managed wrapper calls, and the
// NativeHelpers methods it reaches through this class. The real engine renders with DirectX 9 into the
// viewport window; this one keeps its objects in zeroed native blocks (NativeHeap) and draws nothing.
using System;
using System.IO;

namespace Dratavex.Engine
{
    /// <summary>
    /// Imitates the engine's entry points over zero-filled native blocks from NativeHeap, reading
    /// and writing their fields at fixed byte offsets. CreateEngine has to run first: it allocates
    /// the engine block and the NativeHelpers container singletons, and ShutdownEngine frees them
    /// together with whatever is still listed in them. Entities and resources are found by name in
    /// their containers and carry reference counts. A world's intersection and collision tests scan
    /// only the direct children of its scene graph, against box bounds. Beyond model bounds read
    /// from file, no mesh data is loaded, and nothing is drawn.
    /// </summary>
    internal static unsafe class NativeMethods
    {
        // Engine: time step (float) at 0, tick of the last iteration (long) at 8.
        private const int EngineSize = 16;
        private const int ContainerSize = 64;
        private const int RenderTargetSize = 120;

        private static dratavex.Engine* engine;
        // The back buffer takes the viewport's size when the engine starts and keeps it; viewport
        // points are given in its pixels however the window is resized later.
        private static float backBufferWidth;
        private static float backBufferHeight;

        /// <summary>
        /// Sets up the engine and its singletons. Graphics need the viewport window and input the
        /// main window; only one engine can run at a time.
        /// </summary>
        internal static dratavex.EngineCreateResult.Type CreateEngine(IntPtr hInstance, IntPtr viewportHandle, IntPtr windowHandle, dratavex.Engine** rawEngine)
        {
            *rawEngine = null;
            if (engine != null)
            {
                return dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseEngine;
            }
            if (viewportHandle == IntPtr.Zero)
            {
                return dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseGraphics;
            }
            if (windowHandle == IntPtr.Zero)
            {
                return dratavex.EngineCreateResult.Type.EngineCreateResult_UnableToInitialiseInput;
            }
            engine = (dratavex.Engine*)NativeHeap.Allocate(EngineSize);
            *(long*)((byte*)engine + 8) = Environment.TickCount;
            NativeHelpers.EntityContainerInstance = (dratavex.EntityContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.EntityDefinitionContainerInstance = (dratavex.EntityDefinitionContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.ResourceManagerInstance = (dratavex.ResourceManager*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.InteractionContainerInstance = (dratavex.InteractionContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.CollisionGeometryContainerInstance = (dratavex.CollisionGeometryContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.CollisionManagerInstance = (dratavex.CollisionManager*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.LayoutContainerInstance = (dratavex.LayoutContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.Sprite2DContainerInstance = (dratavex.Sprite2DContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.VariableContainerInstance = (dratavex.VariableContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.ScriptFunctionContainerInstance = (dratavex.CScriptFunctionContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.animationContainer = (dratavex.ParticleAnimationContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.m_materialContainer = (dratavex.MaterialContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.m_modelContainer = (dratavex.ModelContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.m_textureContainer = (dratavex.TextureContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.m_renderTargetManager = (dratavex.RenderTargetManager*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.renderTargetmanager = (dratavex.RenderTargetContainer*)NativeHeap.Allocate(ContainerSize);
            NativeHelpers.render2dManager = (dratavex.Render2DManager*)NativeHeap.Allocate(ContainerSize);
            // The default render target is the active one (pointer at 52 of the container).
            *(dratavex.RenderTarget**)((byte*)NativeHelpers.renderTargetmanager + 52) = (dratavex.RenderTarget*)NativeHeap.Allocate(RenderTargetSize);
            System.Windows.Forms.Control viewport = System.Windows.Forms.Control.FromHandle(viewportHandle);
            backBufferWidth = viewport == null ? 640f : viewport.ClientSize.Width;
            backBufferHeight = viewport == null ? 480f : viewport.ClientSize.Height;
            *rawEngine = engine;
            return dratavex.EngineCreateResult.Type.EngineCreateResult_Success;
        }

        internal static void ShutdownEngine()
        {
            if (engine == null)
            {
                return;
            }
            NativeHeap.Free(*(dratavex.RenderTarget**)((byte*)NativeHelpers.renderTargetmanager + 52));
            FreeContainer(ref NativeHelpers.EntityContainerInstance);
            FreeContainer(ref NativeHelpers.EntityDefinitionContainerInstance);
            FreeContainer(ref NativeHelpers.ResourceManagerInstance);
            FreeContainer(ref NativeHelpers.InteractionContainerInstance);
            FreeContainer(ref NativeHelpers.CollisionGeometryContainerInstance);
            FreeContainer(ref NativeHelpers.CollisionManagerInstance);
            FreeContainer(ref NativeHelpers.LayoutContainerInstance);
            FreeContainer(ref NativeHelpers.Sprite2DContainerInstance);
            FreeContainer(ref NativeHelpers.VariableContainerInstance);
            FreeContainer(ref NativeHelpers.ScriptFunctionContainerInstance);
            FreeContainer(ref NativeHelpers.animationContainer);
            FreeContainer(ref NativeHelpers.m_materialContainer);
            FreeContainer(ref NativeHelpers.m_modelContainer);
            FreeContainer(ref NativeHelpers.m_textureContainer);
            FreeContainer(ref NativeHelpers.m_renderTargetManager);
            FreeContainer(ref NativeHelpers.renderTargetmanager);
            FreeContainer(ref NativeHelpers.render2dManager);
            NativeHeap.Free(engine);
            engine = null;
        }

        // The engine owns what is left in its containers when it shuts down.
        private static void FreeContainer<T>(ref T* container) where T : unmanaged
        {
            dratavex.ResourceTable* table = (dratavex.ResourceTable*)container;
            for (int index = 0; index < table->Count_; index++)
            {
                NativeHeap.Free(table->Items_[index]);
            }
            NativeHeap.Free(table->Items_);
            NativeHeap.Free(container);
            container = null;
        }

        internal static float Engine_GetTimeStep(dratavex.Engine* rawEngine)
        {
            return *(float*)rawEngine;
        }

        // World: scene graph at 0, particle system at 8, update count at 16, name at 24, the hits of
        // the last intersection test at 56.
        private const int WorldSize = 80;
        private const int ParticleSystemSize = 16;

        internal static dratavex.World* World_Create(string worldName)
        {
            if (engine == null)
            {
                return null;
            }
            dratavex.World* world = (dratavex.World*)NativeHeap.Allocate(WorldSize);
            NativeHeap.SetString((dratavex.String*)((byte*)world + 24), worldName);
            dratavex.SceneGraph* sceneGraph = NativeHeap.New<dratavex.SceneGraph>();
            InitEntity((dratavex.Entity*)sceneGraph, worldName, 1);
            NativeHelpers.SetSceneName(sceneGraph, NativeHelpers.GetStringChars((dratavex.String*)((byte*)world + 24)));
            *(dratavex.SceneGraph**)world = sceneGraph;
            *(dratavex.ParticleSystem**)((byte*)world + 8) = (dratavex.ParticleSystem*)NativeHeap.Allocate(ParticleSystemSize);
            WorldFile.Load(sceneGraph, worldName);
            return world;
        }

        internal static dratavex.SceneGraph* World_GetSceneGraph(dratavex.World* world)
        {
            return *(dratavex.SceneGraph**)world;
        }

        internal static dratavex.ParticleSystem* World_GetParticleSystem(dratavex.World* world)
        {
            return *(dratavex.ParticleSystem**)((byte*)world + 8);
        }

        /// <summary>
        /// Frees the world, its scene graph and particle system; the entities of the scene go out
        /// of the entity container with it, so the next world can create entities under the same
        /// names (their blocks stay allocated, as wrappers may still point at them).
        /// </summary>
        internal static void World_Destroy(dratavex.World* world)
        {
            dratavex.Node* sceneGraph = (dratavex.Node*)World_GetSceneGraph(world);
            while (NativeHelpers.GetNodeChildCount(sceneGraph) > 0)
            {
                dratavex.Node* child = NativeHelpers.GetNodeChild(sceneGraph, 0);
                NativeHelpers.NodeRemoveChild(sceneGraph, child);
                NativeHeap.Remove((dratavex.ResourceTable*)NativeHelpers.GetEntityContainer(), child);
            }
            FreeEntity((dratavex.Entity*)sceneGraph);
            NativeHeap.Free(World_GetParticleSystem(world));
            NativeHelpers.DestroyString((dratavex.String*)((byte*)world + 24));
            NativeHeap.Free(*(void**)((byte*)world + 56));
            NativeHeap.Free(*(void**)((byte*)world + 64));
            NativeHeap.Free(world);
        }

        internal static void World_IncrementUpdateCount(dratavex.World* world)
        {
            *(int*)((byte*)world + 16) += 1;
        }

        /// <summary>
        /// One step of the game loop: the time step is the time since the last step, in seconds.
        /// </summary>
        internal static bool World_RunIteration(dratavex.World* world)
        {
            long now = Environment.TickCount;
            *(float*)engine = (now - *(long*)((byte*)engine + 8)) / 1000f;
            *(long*)((byte*)engine + 8) = now;
            return true;
        }

        // The stand-in draws nothing.
        internal static void World_Render(dratavex.World* world)
        {
        }

        // Intersections: the hits of the last test, nearest first (entities at 56, squared
        // distances at 64, count at 72).
        internal static int World_XZPlaneIntersectionTest(dratavex.World* world, float height)
        {
            float* origin = stackalloc float[] { 0f, height, 0f };
            float* direction = stackalloc float[] { 0f, -1f, 0f };
            return IntersectRay(world, origin, direction);
        }

        /// <summary>
        /// Casts the ray from the camera set on the render target manager through the viewport
        /// point; with no camera there is no ray and nothing is hit.
        /// </summary>
        internal static int World_IntersectionTest(dratavex.World* world, int x, int y, int flags)
        {
            dratavex.Camera* camera = *(dratavex.Camera**)NativeHelpers.GetRenderTargetManager();
            if (camera == null)
            {
                return IntersectRay(world, null, null);
            }
            float width = backBufferWidth;
            float height = backBufferHeight;
            float* projection = (float*)Camera_GetProjectionMatrix(camera);
            float viewX = (2f * x / width - 1f) / projection[0];
            float viewY = (1f - 2f * y / height) / projection[5];
            float* world_ = (float*)NativeHelpers.GetEntityWorldTransform((dratavex.Entity*)camera);
            float* origin = stackalloc float[] { world_[12], world_[13], world_[14] };
            float* direction = stackalloc float[3];
            for (int axis = 0; axis < 3; axis++)
            {
                direction[axis] = viewX * world_[axis] + viewY * world_[4 + axis] + world_[8 + axis];
            }
            return IntersectRay(world, origin, direction);
        }

        internal static dratavex.Entity* World_GetIntersection(dratavex.World* world, int index, float* squaredDistance)
        {
            *squaredDistance = (*(float**)((byte*)world + 64))[index];
            return (*(dratavex.Entity***)((byte*)world + 56))[index];
        }

        // Tests the ray against the bounds of every entity in the scene graph.
        private static int IntersectRay(dratavex.World* world, float* origin, float* direction)
        {
            NativeHeap.Free(*(void**)((byte*)world + 56));
            NativeHeap.Free(*(void**)((byte*)world + 64));
            dratavex.Node* sceneGraph = (dratavex.Node*)World_GetSceneGraph(world);
            int childCount = NativeHelpers.GetNodeChildCount(sceneGraph);
            dratavex.Entity** hits = (dratavex.Entity**)NativeHeap.Allocate((childCount + 1) * sizeof(void*));
            float* distances = (float*)NativeHeap.Allocate((childCount + 1) * sizeof(float));
            int hitCount = 0;
            for (int index = 0; origin != null && index < childCount; index++)
            {
                dratavex.Entity* entity = (dratavex.Entity*)NativeHelpers.GetNodeChild(sceneGraph, index);
                float distance;
                if (NativeHelpers.IsNodeFlagged((dratavex.Node*)entity) && RayHitsEntity(entity, origin, direction, &distance))
                {
                    int slot = hitCount++;
                    for (; slot > 0 && distances[slot - 1] > distance * distance; slot--)
                    {
                        hits[slot] = hits[slot - 1];
                        distances[slot] = distances[slot - 1];
                    }
                    hits[slot] = entity;
                    distances[slot] = distance * distance;
                }
            }
            *(void**)((byte*)world + 56) = hits;
            *(void**)((byte*)world + 64) = distances;
            *(int*)((byte*)world + 72) = hitCount;
            return hitCount;
        }

        // The entity's bounds (its model's, or its own without a model) as a box about its world
        // transform; bounds of no radius (a model with no vertices) are met by nothing. The
        // distance is to where the ray enters the box, or 0 from inside it.
        private static bool RayHitsEntity(dratavex.Entity* entity, float* origin, float* direction, float* distance)
        {
            dratavex.Model* model = IsRenderable(entity) ? NativeHelpers.GetRenderableModel((dratavex.RenderableEntity*)entity) : null;
            float* bounds = (float*)(model != null ? NativeHelpers.GetModelBounds(model) : NativeHelpers.GetEntityBounds(entity));
            float* world = (float*)NativeHelpers.GetEntityWorldTransform(entity);
            float near = 0f;
            float far = float.MaxValue;
            for (int axis = 0; axis < 3; axis++)
            {
                float low = world[12 + axis];
                float high = world[12 + axis];
                for (int row = 0; row < 3; row++)
                {
                    low += Math.Min(world[row * 4 + axis] * bounds[row], world[row * 4 + axis] * bounds[3 + row]);
                    high += Math.Max(world[row * 4 + axis] * bounds[row], world[row * 4 + axis] * bounds[3 + row]);
                }
                if (direction[axis] == 0f && (origin[axis] < low || origin[axis] > high))
                {
                    return false;
                }
                if (direction[axis] == 0f)
                {
                    continue;
                }
                near = Math.Max(near, Math.Min((low - origin[axis]) / direction[axis], (high - origin[axis]) / direction[axis]));
                far = Math.Min(far, Math.Max((low - origin[axis]) / direction[axis], (high - origin[axis]) / direction[axis]));
            }
            if (NativeHelpers.GetBoundsRadius((dratavex.BoundingBox*)bounds) <= 0f || near > far)
            {
                return false;
            }
            *distance = near * (float)Math.Sqrt(direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2]);
            return true;
        }

        /// <summary>
        /// Collision: whether the vertical ray from the entity's position (down for a negative
        /// direction) meets another entity of the scene that has collision geometry.
        /// </summary>
        internal static bool CollisionManager_TestVerticalRay(dratavex.CollisionManager* collisionManager, dratavex.SceneGraph* sceneGraph, dratavex.Entity* entity, float direction)
        {
            float distance;
            return NearestCollisionHit(sceneGraph, entity, direction, &distance);
        }

        /// <summary>
        /// Moves the entity down to the nearest collision geometry below it.
        /// </summary>
        internal static bool CollisionManager_SnapDown(dratavex.CollisionManager* collisionManager, dratavex.SceneGraph* sceneGraph, dratavex.Entity* entity)
        {
            float distance;
            if (!NearestCollisionHit(sceneGraph, entity, -1f, &distance))
            {
                return false;
            }
            float* position = (float*)NativeHelpers.GetEntityPosition(entity);
            NativeHelpers.SetEntityPosition(entity, position[0], position[1] - distance, position[2]);
            return true;
        }

        private static bool NearestCollisionHit(dratavex.SceneGraph* sceneGraph, dratavex.Entity* entity, float direction, float* nearest)
        {
            float* position = (float*)NativeHelpers.GetEntityWorldTransform(entity) + 12;
            float* origin = stackalloc float[] { position[0], position[1], position[2] };
            float* ray = stackalloc float[] { 0f, direction, 0f };
            dratavex.Node* scene = (dratavex.Node*)sceneGraph;
            bool hit = false;
            for (int index = 0; index < NativeHelpers.GetNodeChildCount(scene); index++)
            {
                dratavex.Entity* other = (dratavex.Entity*)NativeHelpers.GetNodeChild(scene, index);
                float distance;
                if (other != entity && NativeHelpers.IsNodeFlagged((dratavex.Node*)other) && IsRenderable(other)
                    && NativeHelpers.GetRenderableCollisionGeometry((dratavex.RenderableEntity*)other) != null
                    && RayHitsEntity(other, origin, ray, &distance) && (!hit || distance < *nearest))
                {
                    hit = true;
                    *nearest = distance;
                }
            }
            return hit;
        }

        // Splines: add point style at 1552, number of points at 1556, terminated flag at 1560.
        internal static void SplineEntity_SetAddPointStyle(dratavex.SplineEntity* spline, dratavex.SplineEntity.add_point_style style)
        {
            *(dratavex.SplineEntity.add_point_style*)((byte*)spline + 1552) = style;
        }

        // The points (three floats each) are in an array at 1568.
        internal static void SplineEntity_AddPoint(dratavex.SplineEntity* spline, float x, float y, float z)
        {
            int count = *(int*)((byte*)spline + 1556);
            float* points = (float*)NativeHeap.Allocate((count + 1) * 12);
            float* old = *(float**)((byte*)spline + 1568);
            Buffer.MemoryCopy(old, points, count * 12, count * 12);
            NativeHeap.Free(old);
            points[count * 3] = x;
            points[count * 3 + 1] = y;
            points[count * 3 + 2] = z;
            *(float**)((byte*)spline + 1568) = points;
            *(int*)((byte*)spline + 1556) = count + 1;
        }

        /// <summary>
        /// Fits the spline's bounds (minimum, maximum and radius about its origin) to its points.
        /// </summary>
        internal static void SplineEntity_Update(dratavex.SplineEntity* spline)
        {
            int count = *(int*)((byte*)spline + 1556);
            float* points = *(float**)((byte*)spline + 1568);
            float* bounds = (float*)NativeHelpers.GetEntityBounds((dratavex.Entity*)spline);
            bounds[6] = 0f;
            for (int index = 0; index < count; index++)
            {
                FitBounds(bounds, index, points + index * 3);
            }
        }

        // Widens the bounds by the point (the first one of a set starts them); the radius is the
        // farthest point's distance from the origin.
        private static void FitBounds(float* bounds, int index, float* point)
        {
            float lengthSquared = 0f;
            for (int axis = 0; axis < 3; axis++)
            {
                bounds[axis] = index == 0 ? point[axis] : Math.Min(bounds[axis], point[axis]);
                bounds[3 + axis] = index == 0 ? point[axis] : Math.Max(bounds[3 + axis], point[axis]);
                lengthSquared += point[axis] * point[axis];
            }
            bounds[6] = Math.Max(bounds[6], (float)Math.Sqrt(lengthSquared));
        }

        internal static void SplineEntity_TerminateSpline(dratavex.SplineEntity* spline)
        {
            *((byte*)spline + 1560) = 1;
        }

        internal static void SplineEntity_ResetSplinePoints(dratavex.SplineEntity* spline)
        {
            *(int*)((byte*)spline + 1556) = 0;
            *((byte*)spline + 1560) = 0;
        }

        // Scene graph
        internal static void SceneGraph_AddChild(dratavex.SceneGraph* sceneGraph, dratavex.Entity* entity)
        {
            NativeHelpers.NodeAddChild((dratavex.Node*)sceneGraph, (dratavex.Node*)entity);
            NativeHelpers.UpdateEntityTransform(entity);
            OctreeNode_AddItem(NativeHelpers.GetSceneOctree(sceneGraph), &entity->OctreeLink_);
        }

        internal static void SceneGraph_RemoveChild(dratavex.SceneGraph* sceneGraph, dratavex.Entity* entity)
        {
            Octree_RemoveItem(NativeHelpers.GetSceneOctree(sceneGraph), entity);
            NativeHelpers.NodeRemoveChild((dratavex.Node*)sceneGraph, (dratavex.Node*)entity);
            NativeHelpers.UpdateEntityTransform(entity);
        }

        // Cameras: view matrix at 1444, projection at 1508 (45 degree field of view, 4:3, depth
        // 1 to 10000, left-handed).
        internal static dratavex.Matrix4* Camera_GetViewMatrix(dratavex.Camera* camera)
        {
            // The inverse of the camera's rigid world transform: transposed rotation, and the
            // translation taken back through it.
            float* world_ = (float*)NativeHelpers.GetEntityWorldTransform((dratavex.Entity*)camera);
            float* view = (float*)((byte*)camera + 1444);
            for (int row = 0; row < 3; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    view[row * 4 + column] = world_[column * 4 + row];
                }
                view[row * 4 + 3] = 0f;
            }
            for (int column = 0; column < 3; column++)
            {
                view[12 + column] = -(world_[12] * view[column] + world_[13] * view[4 + column] + world_[14] * view[8 + column]);
            }
            view[15] = 1f;
            return (dratavex.Matrix4*)view;
        }

        internal static dratavex.Matrix4* Camera_GetProjectionMatrix(dratavex.Camera* camera)
        {
            float* projection = (float*)((byte*)camera + 1508);
            float yScale = (float)(1.0 / Math.Tan(Math.PI / 8.0));
            float near = 1f;
            float far = 10000f;
            for (int index = 0; index < 16; index++)
            {
                projection[index] = 0f;
            }
            projection[0] = yScale / (4f / 3f);
            projection[5] = yScale;
            projection[10] = far / (far - near);
            projection[11] = 1f;
            projection[14] = -near * far / (far - near);
            return (dratavex.Matrix4*)projection;
        }

        // Entities
        private static void InitEntity(dratavex.Entity* entity, string name, int typeFlags)
        {
            *(int*)((byte*)entity + 16) = 1;
            *(int*)((byte*)entity + 20) = typeFlags;
            NativeHeap.SetString((dratavex.String*)((byte*)entity + 28), name);
            NativeHelpers.SetEntityOffset(entity, 1f, 1f, 1f);
        }

        // The entity container: each entity holds one reference for the container while it is
        // created; names are unique, and a taken name makes a create return null.
        private static T* CreateEntity<T>(dratavex.EntityContainer* container, string name, int typeFlags) where T : unmanaged
        {
            if (EntityContainer_GetEntity(container, name, false) != null)
            {
                return null;
            }
            T* entity = NativeHeap.New<T>();
            InitEntity((dratavex.Entity*)entity, name, typeFlags);
            *(int*)((byte*)entity + 60) = 1;
            *(int*)((byte*)entity + 24) = ++lastEntityId;
            NativeHelpers.SetRenderableVisible((dratavex.RenderableEntity*)entity, (typeFlags & RenderableTypes) != 0);
            NativeHeap.Add((dratavex.ResourceTable*)container, entity);
            return entity;
        }

        // The type tags of the kinds with a model (see EntityContainer.GetManagedReferenceFromRawEntity).
        private const int RenderableTypes = 1 | 2 | 64 | 128 | 2048 | 4096;

        // Whether the entity is of a kind with a model and collision geometry (type tag at 20).
        private static bool IsRenderable(dratavex.Entity* entity)
        {
            return (*(int*)((byte*)entity + 20) & RenderableTypes) != 0;
        }
        private static int lastEntityId;

        internal static dratavex.RenderableEntity* EntityContainer_CreateRenderableEntity(dratavex.EntityContainer* container, string name)
        {
            return CreateEntity<dratavex.RenderableEntity>(container, name, 1);
        }

        internal static dratavex.InteractionEntity* EntityContainer_CreateInteractionEntity(dratavex.EntityContainer* container, string name)
        {
            return CreateEntity<dratavex.InteractionEntity>(container, name, 2);
        }

        internal static dratavex.NPC* EntityContainer_CreateNPC(dratavex.EntityContainer* container, string name)
        {
            return CreateEntity<dratavex.NPC>(container, name, 64);
        }

        internal static dratavex.BillboardEntity* EntityContainer_CreateBillboardEntity(dratavex.EntityContainer* container, string name)
        {
            return CreateEntity<dratavex.BillboardEntity>(container, name, 2048);
        }

        internal static dratavex.SplineEntity* EntityContainer_CreateSplineEntity(dratavex.EntityContainer* container, string name)
        {
            return CreateEntity<dratavex.SplineEntity>(container, name, 4096);
        }

        internal static dratavex.Entity* EntityContainer_GetEntity(dratavex.EntityContainer* container, string name, bool addReference)
        {
            IntPtr chars = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(name);
            dratavex.Entity* entity = (dratavex.Entity*)NativeHeap.Find((dratavex.ResourceTable*)container, (sbyte*)chars, 28);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(chars);
            if (entity != null && addReference)
            {
                *(int*)((byte*)entity + 60) += 1;
            }
            return entity;
        }

        internal static void EntityContainer_RenameEntity(dratavex.EntityContainer* container, dratavex.Entity* entity, string newName)
        {
            NativeHeap.SetString((dratavex.String*)((byte*)entity + 28), newName);
        }

        /// <summary>
        /// Drops one reference; the last one takes the entity out of its parent and its children
        /// out of it, removes it from the container and frees it.
        /// </summary>
        internal static void EntityContainer_ReleaseEntity(dratavex.EntityContainer* container, string name)
        {
            dratavex.Entity* entity = EntityContainer_GetEntity(container, name, false);
            if (entity == null || --*(int*)((byte*)entity + 60) > 0)
            {
                return;
            }
            dratavex.Node* parent = NativeHelpers.GetNodeParent((dratavex.Node*)entity);
            if (parent != null)
            {
                if (entity->OctreeLink_.Octree_ != null)
                {
                    Octree_RemoveItem(entity->OctreeLink_.Octree_, entity);
                }
                NativeHelpers.NodeRemoveChild(parent, (dratavex.Node*)entity);
            }
            while (NativeHelpers.GetNodeChildCount((dratavex.Node*)entity) > 0)
            {
                NativeHelpers.NodeRemoveChild((dratavex.Node*)entity, NativeHelpers.GetNodeChild((dratavex.Node*)entity, 0));
            }
            NativeHeap.Remove((dratavex.ResourceTable*)container, entity);
            FreeEntity(entity);
        }

        private static void FreeEntity(dratavex.Entity* entity)
        {
            NativeHelpers.DestroyString((dratavex.String*)((byte*)entity + 28));
            NativeHeap.Free(*(void**)((byte*)entity + 72));
            if (NativeHelpers.IsPendingRemoval(entity))
            {
                NativeHeap.Free(*(void**)((byte*)entity + 1568));
            }
            NativeHeap.Free(entity);
        }

        // Octree: the first link at 0, the number of entities at 8.
        internal static void OctreeNode_AddItem(dratavex.EntityOctree* octree, dratavex.OctreeLink* link)
        {
            link->Next_ = *(dratavex.OctreeLink**)octree;
            link->Octree_ = octree;
            *(dratavex.OctreeLink**)octree = link;
            *(int*)((byte*)octree + 8) += 1;
        }

        internal static void Octree_RemoveItem(dratavex.EntityOctree* octree, dratavex.Entity* entity)
        {
            dratavex.OctreeLink** link = (dratavex.OctreeLink**)octree;
            while (*link != null)
            {
                if (*link == &entity->OctreeLink_)
                {
                    *link = entity->OctreeLink_.Next_;
                    entity->OctreeLink_.Next_ = null;
                    entity->OctreeLink_.Octree_ = null;
                    *(int*)((byte*)octree + 8) -= 1;
                    return;
                }
                link = &(*link)->Next_;
            }
        }

        /// <summary>
        /// The stand-in octree is one flat list, so there is nothing to rebuild.
        /// </summary>
        internal static void SceneGraph_RebuildOctree(dratavex.SceneGraph* sceneGraph)
        {
        }

        // Forwarded NativeHelpers methods
        internal static dratavex.EntityContainer* GetEntityContainer() { return NativeHelpers.GetEntityContainer(); }
        internal static dratavex.CollisionManager* GetCollisionManager() { return NativeHelpers.GetCollisionManager(); }
        internal static int GetEntityIndex(dratavex.NativeEntityLookup* lookup, dratavex.Entity* entity) { return NativeHelpers.GetEntityIndex(lookup, entity); }
        internal static bool IsEnabled(dratavex.Entity* entity) { return NativeHelpers.IsEnabled(entity); }
        internal static bool IsVisible(dratavex.Entity* entity) { return NativeHelpers.IsVisible(entity); }
        internal static bool IsStatic(dratavex.Entity* entity) { return NativeHelpers.IsStatic(entity); }
        internal static bool IsSelectable(dratavex.Entity* entity) { return NativeHelpers.IsSelectable(entity); }
        internal static bool IsLocked(dratavex.Entity* entity) { return NativeHelpers.IsLocked(entity); }
        internal static bool IsDirty(dratavex.Entity* entity) { return NativeHelpers.IsDirty(entity); }
        internal static bool IsPendingRemoval(dratavex.Entity* entity) { return NativeHelpers.IsPendingRemoval(entity); }
        internal static dratavex.EntityOctree* GetSceneOctree(dratavex.SceneGraph* scene) { return NativeHelpers.GetSceneOctree(scene); }
        internal static dratavex.Vector3* GetSceneBackgroundColor(dratavex.SceneGraph* scene) { return NativeHelpers.GetSceneBackgroundColor(scene); }
        internal static void SetSceneBackgroundColor(dratavex.SceneGraph* scene, float red, float green, float blue) { NativeHelpers.SetSceneBackgroundColor(scene, red, green, blue); }
        internal static sbyte* GetSceneName(dratavex.SceneGraph* scene) { return NativeHelpers.GetSceneName(scene); }
        internal static sbyte* GetResourceName(dratavex.Resource* resource) { return NativeHelpers.GetResourceName(resource); }
        internal static dratavex.ModelContainer* GetModelContainer() { return NativeHelpers.GetModelContainer(); }
        internal static dratavex.MaterialContainer* GetMaterialContainer() { return NativeHelpers.GetMaterialContainer(); }
        internal static dratavex.TextureContainer* GetTextureContainer() { return NativeHelpers.GetTextureContainer(); }
        internal static dratavex.CollisionGeometryContainer* GetCollisionGeometryContainer() { return NativeHelpers.GetCollisionGeometryContainer(); }
        internal static dratavex.ParticleAnimationContainer* GetAnimationContainer() { return NativeHelpers.GetAnimationContainer(); }
        internal static dratavex.RenderTargetManager* GetRenderTargetManager() { return NativeHelpers.GetRenderTargetManager(); }
        internal static dratavex.RenderTargetContainer* GetRenderTargetContainer() { return NativeHelpers.GetRenderTargetContainer(); }
        internal static dratavex.RenderTarget* GetActiveRenderTarget(dratavex.RenderTargetContainer* container) { return NativeHelpers.GetActiveRenderTarget(container); }
        internal static void SetClearColour(dratavex.RenderTarget* renderTarget, uint colour) { NativeHelpers.SetClearColour(renderTarget, colour); }
        internal static dratavex.Render2DManager* GetRender2DManager() { return NativeHelpers.GetRender2DManager(); }
        internal static uint GetTextureWidth(dratavex.Texture* texture) { return NativeHelpers.GetTextureWidth(texture); }
        internal static uint GetTextureHeight(dratavex.Texture* texture) { return NativeHelpers.GetTextureHeight(texture); }
        internal static dratavex.Material* GetMaterial(dratavex.Sprite2D* sprite) { return NativeHelpers.GetMaterial(sprite); }
        internal static uint GetVariableFlags(dratavex.Variable* variable) { return NativeHelpers.GetVariableFlags(variable); }

        // Resources: loaded by name on first use; later uses take a reference.
        private static dratavex.Resource* GetOrCreateResource(void* container, dratavex.ResourceManager.Type type, string name, string fileName, int size)
        {
            IntPtr chars = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(name);
            dratavex.Resource* resource = (dratavex.Resource*)NativeHeap.FindByName((dratavex.ResourceTable*)container, (sbyte*)chars);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(chars);
            if (resource != null)
            {
                *(int*)resource += 1;
                return resource;
            }
            return NativeHeap.CreateResource((dratavex.ResourceTable*)container, type, name, fileName, size);
        }

        /// <summary>
        /// A model loaded by name (its first reference) gets the bounds of the vertices in its file
        /// (Models/name, or Models/name.model when that is missing), read with 006's model file
        /// classes; a missing or empty file leaves them zeroed. The meshes themselves are not loaded.
        /// </summary>
        internal static dratavex.Model* ModelContainer_GetModel(dratavex.NativeModelCache* cache, string modelName)
        {
            dratavex.Model* model = (dratavex.Model*)GetOrCreateResource(cache, dratavex.ResourceManager.Type.Model, modelName, modelName, NativeHeap.ResourceSize);
            string path = Path.Combine(System.Windows.Forms.Application.StartupPath, "Models", modelName);
            path = File.Exists(path) ? path : path + ".model";
            Dratavex.IO.ModelFileHeader header;
            if (*(int*)model > 1 || !File.Exists(path) || new FileInfo(path).Length == 0 || !Dratavex.IO.ModelFile.LoadHeader(path, out header))
            {
                return model;
            }
            float* point = stackalloc float[3];
            using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
            {
                for (uint index = 0; index < header.VertexCount; index++)
                {
                    // The vertices lie evenly between their offset and the indices; each starts with its position.
                    reader.BaseStream.Seek(header.VerticesOffset + index * ((header.IndicesOffset - header.VerticesOffset) / header.VertexCount), SeekOrigin.Begin);
                    Dratavex.Maths.Vector3 position = new Dratavex.IO.ModelVertex(reader, 0, 0).Position;
                    point[0] = position.X;
                    point[1] = position.Y;
                    point[2] = position.Z;
                    FitBounds((float*)NativeHelpers.GetModelBounds(model), (int)index, point);
                }
            }
            return model;
        }

        internal static dratavex.CollisionGeometry* CollisionGeometryContainer_GetCollisionGeometry(dratavex.MemoryOwner* owner, string geometryName)
        {
            return (dratavex.CollisionGeometry*)GetOrCreateResource(owner, dratavex.ResourceManager.Type.CollisionGeometry, geometryName, geometryName, NativeHeap.ResourceSize);
        }

        internal static dratavex.Material* ResourceManager_GetOrLoadMaterial(dratavex.NativeMaterialCache* cache, string materialDefinitionPath, string materialName)
        {
            return (dratavex.Material*)GetOrCreateResource(cache, dratavex.ResourceManager.Type.Material, materialName, materialDefinitionPath, NativeHeap.ResourceSize);
        }

        // Entity definitions: the fields run to 0x320 (see EntityDefinition).
        internal static dratavex.EntityDefinition* EntityDefinitionContainer_Create(dratavex.EntityDefinitionContainer* container, string name)
        {
            return (dratavex.EntityDefinition*)NativeHeap.CreateResource((dratavex.ResourceTable*)container, dratavex.ResourceManager.Type.EntityDefinition, name, "", 0x320);
        }

        // Billboards: material at 92, texture rectangle (u, v, width, height) at 100.
        internal static dratavex.Billboard* ResourceManager_CreateBillboard(dratavex.ResourceManager* resourceManager, string name, dratavex.Material* material, float texU, float texV, float texWidth, float texHeight)
        {
            dratavex.Resource* billboard = NativeHeap.CreateResource((dratavex.ResourceTable*)resourceManager, dratavex.ResourceManager.Type.Billboard, name, "", NativeHeap.ResourceSize);
            *(dratavex.Material**)((byte*)billboard + 92) = material;
            float* rectangle = (float*)((byte*)billboard + 100);
            rectangle[0] = texU;
            rectangle[1] = texV;
            rectangle[2] = texWidth;
            rectangle[3] = texHeight;
            return (dratavex.Billboard*)billboard;
        }

        internal static dratavex.Billboard* ResourceManager_CloneBillboard(dratavex.ResourceManager* resourceManager, dratavex.Billboard* billboard)
        {
            float* rectangle = (float*)((byte*)billboard + 100);
            return ResourceManager_CreateBillboard(resourceManager, new string(NativeHelpers.GetResourceName((dratavex.Resource*)billboard)), *(dratavex.Material**)((byte*)billboard + 92), rectangle[0], rectangle[1], rectangle[2], rectangle[3]);
        }

        /// <summary>
        /// The stand-in loads no mesh data; it records that the meshes were built (at 247).
        /// </summary>
        internal static void Model_CreateMeshes(dratavex.Model* model)
        {
            *((byte*)model + 247) = 1;
        }

        /// <summary>
        /// Gives the NPC the model its definition names (the Model string at 0x100).
        /// </summary>
        internal static void NPC_Initialise(dratavex.NPC* npc)
        {
            dratavex.EntityDefinition* definition = NativeHelpers.GetEntityDefinition((dratavex.Entity*)npc);
            if (definition == null)
            {
                return;
            }
            string modelName = new string(NativeHelpers.GetStringChars((dratavex.String*)((byte*)definition + 0x100)));
            if (modelName.Length > 0)
            {
                NativeHelpers.SetRenderableModel((dratavex.RenderableEntity*)npc, ModelContainer_GetModel((dratavex.NativeModelCache*)NativeHelpers.GetModelContainer(), modelName));
            }
        }

        internal static dratavex.FreeCamera* FreeCamera_Create()
        {
            dratavex.FreeCamera* camera = NativeHeap.New<dratavex.FreeCamera>();
            InitEntity((dratavex.Entity*)camera, "", 0);
            return camera;
        }

        internal static void Node_AddChild(dratavex.Node* node, dratavex.Node* child)
        {
            NativeHelpers.NodeAddChild(node, child);
            if (NativeHelpers.IsNodeFlagged(child))
            {
                NativeHelpers.UpdateEntityTransform((dratavex.Entity*)child);
            }
        }

        internal static void Node_RemoveChild(dratavex.Node* node, dratavex.Node* child)
        {
            NativeHelpers.NodeRemoveChild(node, child);
            if (NativeHelpers.IsNodeFlagged(child))
            {
                NativeHelpers.UpdateEntityTransform((dratavex.Entity*)child);
            }
        }

        // Resources
        internal static int ResourceContainer_GetCount(void* container)
        {
            return ((dratavex.ResourceTable*)container)->Count_;
        }

        internal static void* ResourceContainer_GetAt(void* container, int index)
        {
            return ((dratavex.ResourceTable*)container)->Items_[index];
        }

        internal static void ModelContainer_Release(dratavex.NativeModelCache* cache, dratavex.Model* model)
        {
            NativeHeap.Release((dratavex.ResourceTable*)cache, (dratavex.Resource*)model);
        }

        internal static void CollisionGeometryContainer_Release(dratavex.MemoryOwner* owner, dratavex.CollisionGeometry* geometry)
        {
            NativeHeap.Release((dratavex.ResourceTable*)owner, (dratavex.Resource*)geometry);
        }

        internal static void ResourceManager_ReleaseMaterial(dratavex.NativeMaterialCache* cache, dratavex.Material* material)
        {
            NativeHeap.Release((dratavex.ResourceTable*)cache, (dratavex.Resource*)material);
        }

        internal static void ResourceManager_ReleaseTexture(dratavex.NativeTextureCache* cache, dratavex.Texture* texture)
        {
            NativeHeap.Release((dratavex.ResourceTable*)cache, (dratavex.Resource*)texture);
        }

        internal static void ResourceManager_ReleaseParticleAnimation(dratavex.NativeParticleCache* cache, dratavex.ParticleAnimation* animation)
        {
            NativeHeap.Release((dratavex.ResourceTable*)cache, (dratavex.Resource*)animation);
        }

        /// <summary>
        /// String resources hold their text as UTF-16 (data pointer at 8 of the UTF16 object).
        /// </summary>
        internal static char* StringResource_GetString(dratavex.UTF16* text)
        {
            return *(char**)((byte*)text + 8);
        }

        // Variables: type at 128, data at 136 (the value, or the child variables of a node).
        internal static float Variable_GetFloatValue(dratavex.Variable* variable)
        {
            float* value = *(float**)((byte*)variable + 136);
            return value == null ? 0f : *value;
        }

        internal static dratavex.Variable* Variable_GetNode(dratavex.Variable* variable, uint index)
        {
            return (*(dratavex.Variable***)((byte*)variable + 136))[index];
        }

        // Particle animations: the timelines (16 bytes each: events, count, capacity) sit in an
        // array at 96 of the animation, their number at 104.
        private const int TimelineSize = 16;
        private const int EventSize = 44;

        /// <summary>
        /// Builds the native animation from the builder: one native timeline per timeline of the
        /// builder, filled with its events in order.
        /// </summary>
        internal static dratavex.ParticleAnimation* ParticleAnimation_Create(string name, Dratavex.Particles.Builder builder)
        {
            dratavex.ResourceTable* container = (dratavex.ResourceTable*)NativeHelpers.GetAnimationContainer();
            dratavex.Resource* animation = NativeHeap.CreateResource(container, dratavex.ResourceManager.Type.ParticleAnimation, name, "", NativeHeap.ResourceSize);
            int timelineCount = 0;
            foreach (Dratavex.Particles.Timeline timeline in builder.Timelines)
            {
                timelineCount++;
            }
            std.NativeTimeline* timelines = (std.NativeTimeline*)NativeHeap.Allocate(timelineCount * TimelineSize);
            *(std.NativeTimeline**)((byte*)animation + 96) = timelines;
            *(int*)((byte*)animation + 104) = timelineCount;
            int index = 0;
            foreach (Dratavex.Particles.Timeline timeline in builder.Timelines)
            {
                ParticleAnimationBuilderVisitor visitor = new ParticleAnimationBuilderVisitor((std.NativeTimeline*)((byte*)timelines + index++ * TimelineSize));
                foreach (Dratavex.Particles.Event animationEvent in timeline.Events)
                {
                    animationEvent.Accept(visitor);
                }
            }
            return (dratavex.ParticleAnimation*)animation;
        }

        private static dratavex.ParticleAnimationEvent* AppendEvent(std.NativeTimeline* timeline, dratavex.ParticleAnimationEvent.Type type)
        {
            byte** events = (byte**)timeline;
            int* count = (int*)((byte*)timeline + 8);
            int* capacity = (int*)((byte*)timeline + 12);
            if (*count == *capacity)
            {
                int grownCapacity = *capacity == 0 ? 8 : *capacity * 2;
                byte* grown = (byte*)NativeHeap.Allocate(grownCapacity * EventSize);
                Buffer.MemoryCopy(*events, grown, grownCapacity * EventSize, *count * EventSize);
                NativeHeap.Free(*events);
                *events = grown;
                *capacity = grownCapacity;
            }
            dratavex.ParticleAnimationEvent* added = (dratavex.ParticleAnimationEvent*)(*events + (*count)++ * EventSize);
            *(dratavex.ParticleAnimationEvent.Type*)added = type;
            return added;
        }

        internal static void Timeline_AddEvent(std.NativeTimeline* timeline, dratavex.ParticleAnimationEvent.Type type, params float[] values)
        {
            float* parameters = (float*)((byte*)AppendEvent(timeline, type) + 4);
            for (int index = 0; index < values.Length; index++)
            {
                parameters[index] = values[index];
            }
        }

        /// <summary>
        /// Billboards are found by name among the resource manager's resources.
        /// </summary>
        internal static void Timeline_AddBillboardEvent(std.NativeTimeline* timeline, string billboardName)
        {
            IntPtr chars = System.Runtime.InteropServices.Marshal.StringToHGlobalAnsi(billboardName);
            void* billboard = NativeHeap.FindByName((dratavex.ResourceTable*)NativeHelpers.GetResourceManager(), (sbyte*)chars);
            System.Runtime.InteropServices.Marshal.FreeHGlobal(chars);
            *(void**)((byte*)AppendEvent(timeline, dratavex.ParticleAnimationEvent.Type.Billboard) + 4) = billboard;
        }

        /// <summary>
        /// Starts a particle; the particle system counts the particles it has started (at 0).
        /// </summary>
        internal static void Effect_CreateParticleConst(dratavex.ParticleSystem* particleSystem, dratavex.Billboard* billboard, dratavex.ParticleAnimation* animation, float lifespan, float x, float y, float z)
        {
            *(int*)particleSystem += 1;
        }

        // Rendering: the stand-in draws nothing.
        internal static bool RenderTargetManager_Begin(dratavex.RenderTargetManager* manager, int flags)
        {
            return true;
        }

        internal static void RenderTargetManager_End(dratavex.RenderTargetManager* manager)
        {
        }

        internal static void RenderTargetManager_SetCamera(dratavex.RenderTargetManager* manager, dratavex.Camera* camera)
        {
            *(dratavex.Camera**)manager = camera;
        }

        internal static void Render2DManager_SetVirtualCoordinates(dratavex.Render2DManager* manager, bool virtualCoords)
        {
            *(bool*)manager = virtualCoords;
        }
    }
}
