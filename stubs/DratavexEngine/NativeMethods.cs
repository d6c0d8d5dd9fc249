// Stand-in for the native 3D engine (C++): the engine functions the managed wrapper calls, and the
// Module1 helpers it reaches through this class. The real engine renders with DirectX 9 into the
// viewport window; this one keeps its objects in zeroed native blocks (NativeHeap) and draws nothing.
using System;

namespace Dratavex.Engine
{
    internal static unsafe class NativeMethods
    {
        // Engine: time step (float) at 0, tick of the last iteration (long) at 8.
        private const int EngineSize = 16;
        private const int ContainerSize = 64;
        private const int RenderTargetSize = 120;

        private static dratavex.Engine* engine;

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
            Module1.EntityContainerInstance = (dratavex.EntityContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.EntityDefinitionContainerInstance = (dratavex.EntityDefinitionContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.ResourceManagerInstance = (dratavex.ResourceManager*)NativeHeap.Allocate(ContainerSize);
            Module1.InteractionContainerInstance = (dratavex.InteractionContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.CollisionGeometryContainerInstance = (dratavex.CollisionGeometryContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.CollisionManagerInstance = (dratavex.CollisionManager*)NativeHeap.Allocate(ContainerSize);
            Module1.LayoutContainerInstance = (dratavex.LayoutContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.Sprite2DContainerInstance = (dratavex.Sprite2DContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.VariableContainerInstance = (dratavex.VariableContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.ScriptFunctionContainerInstance = (dratavex.CScriptFunctionContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.animationContainer = (dratavex.ParticleAnimationContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.m_materialContainer = (dratavex.MaterialContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.m_modelContainer = (dratavex.ModelContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.m_textureContainer = (dratavex.TextureContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.m_renderTargetManager = (dratavex.RenderTargetManager*)NativeHeap.Allocate(ContainerSize);
            Module1.renderTargetmanager = (dratavex.RenderTargetContainer*)NativeHeap.Allocate(ContainerSize);
            Module1.render2dManager = (dratavex.Render2DManager*)NativeHeap.Allocate(ContainerSize);
            // The default render target is the active one (pointer at 52 of the container).
            *(dratavex.RenderTarget**)((byte*)Module1.renderTargetmanager + 52) = (dratavex.RenderTarget*)NativeHeap.Allocate(RenderTargetSize);
            *rawEngine = engine;
            return dratavex.EngineCreateResult.Type.EngineCreateResult_Success;
        }

        internal static void ShutdownEngine()
        {
            if (engine == null)
            {
                return;
            }
            NativeHeap.Free(*(dratavex.RenderTarget**)((byte*)Module1.renderTargetmanager + 52));
            FreeContainer(ref Module1.EntityContainerInstance);
            FreeContainer(ref Module1.EntityDefinitionContainerInstance);
            FreeContainer(ref Module1.ResourceManagerInstance);
            FreeContainer(ref Module1.InteractionContainerInstance);
            FreeContainer(ref Module1.CollisionGeometryContainerInstance);
            FreeContainer(ref Module1.CollisionManagerInstance);
            FreeContainer(ref Module1.LayoutContainerInstance);
            FreeContainer(ref Module1.Sprite2DContainerInstance);
            FreeContainer(ref Module1.VariableContainerInstance);
            FreeContainer(ref Module1.ScriptFunctionContainerInstance);
            FreeContainer(ref Module1.animationContainer);
            FreeContainer(ref Module1.m_materialContainer);
            FreeContainer(ref Module1.m_modelContainer);
            FreeContainer(ref Module1.m_textureContainer);
            FreeContainer(ref Module1.m_renderTargetManager);
            FreeContainer(ref Module1.renderTargetmanager);
            FreeContainer(ref Module1.render2dManager);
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

        // World: scene graph at 0, particle system at 8, update count at 16, name at 24.
        private const int WorldSize = 56;
        private const int ParticleSystemSize = 16;

        internal static dratavex.World* World_Create(string worldName)
        {
            dratavex.World* world = (dratavex.World*)NativeHeap.Allocate(WorldSize);
            NativeHeap.SetString((dratavex.String*)((byte*)world + 24), worldName);
            dratavex.SceneGraph* sceneGraph = NativeHeap.New<dratavex.SceneGraph>();
            InitEntity((dratavex.Entity*)sceneGraph, worldName, 1);
            Module1.SetSceneName(sceneGraph, Module1.GetStringChars((dratavex.String*)((byte*)world + 24)));
            *(dratavex.SceneGraph**)world = sceneGraph;
            *(dratavex.ParticleSystem**)((byte*)world + 8) = (dratavex.ParticleSystem*)NativeHeap.Allocate(ParticleSystemSize);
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
        /// Frees the world, its scene graph and particle system; the entities in the scene stay in
        /// the entity container, detached from it.
        /// </summary>
        internal static void World_Destroy(dratavex.World* world)
        {
            dratavex.Node* sceneGraph = (dratavex.Node*)World_GetSceneGraph(world);
            while (Module1.GetNodeChildCount(sceneGraph) > 0)
            {
                Module1.NodeRemoveChild(sceneGraph, Module1.GetNodeChild(sceneGraph, 0));
            }
            FreeEntity((dratavex.Entity*)sceneGraph);
            NativeHeap.Free(World_GetParticleSystem(world));
            Module1.DestroyString((dratavex.String*)((byte*)world + 24));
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

        // Entities
        private static void InitEntity(dratavex.Entity* entity, string name, int typeFlags)
        {
            *(int*)((byte*)entity + 16) = 1;
            *(int*)((byte*)entity + 20) = typeFlags;
            NativeHeap.SetString((dratavex.String*)((byte*)entity + 28), name);
            Module1.SetEntityOffset(entity, 1f, 1f, 1f);
        }

        private static void FreeEntity(dratavex.Entity* entity)
        {
            Module1.DestroyString((dratavex.String*)((byte*)entity + 28));
            NativeHeap.Free(*(void**)((byte*)entity + 72));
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

        // Forwarded Module1 helpers
        internal static dratavex.EntityContainer* GetEntityContainer() { return Module1.GetEntityContainer(); }
        internal static int GetEntityIndex(dratavex.NativeEntityLookup* lookup, dratavex.Entity* entity) { return Module1.GetEntityIndex(lookup, entity); }
        internal static bool IsEnabled(dratavex.Entity* entity) { return Module1.IsEnabled(entity); }
        internal static bool IsVisible(dratavex.Entity* entity) { return Module1.IsVisible(entity); }
        internal static bool IsStatic(dratavex.Entity* entity) { return Module1.IsStatic(entity); }
        internal static bool IsSelectable(dratavex.Entity* entity) { return Module1.IsSelectable(entity); }
        internal static bool IsLocked(dratavex.Entity* entity) { return Module1.IsLocked(entity); }
        internal static bool IsDirty(dratavex.Entity* entity) { return Module1.IsDirty(entity); }
        internal static bool IsPendingRemoval(dratavex.Entity* entity) { return Module1.IsPendingRemoval(entity); }
        internal static dratavex.EntityOctree* GetSceneOctree(dratavex.SceneGraph* scene) { return Module1.GetSceneOctree(scene); }
        internal static dratavex.Vector3* GetSceneBackgroundColor(dratavex.SceneGraph* scene) { return Module1.GetSceneBackgroundColor(scene); }
        internal static void SetSceneBackgroundColor(dratavex.SceneGraph* scene, float red, float green, float blue) { Module1.SetSceneBackgroundColor(scene, red, green, blue); }
        internal static sbyte* GetSceneName(dratavex.SceneGraph* scene) { return Module1.GetSceneName(scene); }
        internal static sbyte* GetResourceName(dratavex.Resource* resource) { return Module1.GetResourceName(resource); }
        internal static dratavex.ModelContainer* GetModelContainer() { return Module1.GetModelContainer(); }
        internal static dratavex.MaterialContainer* GetMaterialContainer() { return Module1.GetMaterialContainer(); }
        internal static dratavex.TextureContainer* GetTextureContainer() { return Module1.GetTextureContainer(); }
        internal static dratavex.CollisionGeometryContainer* GetCollisionGeometryContainer() { return Module1.GetCollisionGeometryContainer(); }
        internal static dratavex.ParticleAnimationContainer* GetAnimationContainer() { return Module1.GetAnimationContainer(); }
        internal static dratavex.RenderTargetManager* GetRenderTargetManager() { return Module1.GetRenderTargetManager(); }
        internal static dratavex.RenderTargetContainer* GetRenderTargetContainer() { return Module1.GetRenderTargetContainer(); }
        internal static dratavex.RenderTarget* GetActiveRenderTarget(dratavex.RenderTargetContainer* container) { return Module1.GetActiveRenderTarget(container); }
        internal static void SetClearColour(dratavex.RenderTarget* renderTarget, uint colour) { Module1.SetClearColour(renderTarget, colour); }
        internal static dratavex.Render2DManager* GetRender2DManager() { return Module1.GetRender2DManager(); }
        internal static uint GetTextureWidth(dratavex.Texture* texture) { return Module1.GetTextureWidth(texture); }
        internal static uint GetTextureHeight(dratavex.Texture* texture) { return Module1.GetTextureHeight(texture); }
        internal static dratavex.Material* GetMaterial(dratavex.Sprite2D* sprite) { return Module1.GetMaterial(sprite); }
        internal static uint GetVariableFlags(dratavex.Variable* variable) { return Module1.GetVariableFlags(variable); }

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
