/*
 * Wraps a native scene graph as a RenderableEntity and adds child management, octree upkeep and
 * access to the scene's ambient colour. The colour is read as three consecutive floats, red, green
 * and blue, at the address GetSceneBackgroundColor returns. Each setter rewrites all three,
 * reading the other two back first. Entities can be added to or removed from the octree apart from
 * parenting, and RebuildOctree rebuilds it on the native side.
 */
using Dratavex.Maths;
using static Dratavex.Engine.NativeMethods;

namespace Dratavex.Engine
{
    public class SceneGraph : RenderableEntity
    {
        unsafe public SceneGraph(dratavex.SceneGraph *rawSceneGraph) :
            base((dratavex.RenderableEntity *)rawSceneGraph)
        {
            _rawSceneGraph = rawSceneGraph;
        }

        unsafe public string SceneGraphIdentifier
        {
            get
            {
                return new string(GetSceneName(_rawSceneGraph));
            }
        }

        unsafe public float AmbientR
        {
            get
            {
                unsafe
                {
                    return *(float *)GetSceneBackgroundColor(_rawSceneGraph);
                }
            }
            set
            {
                // Setting one channel reads the other two first; for example, AmbientR = 0.5 on a
                // colour of (0.2, 0.3, 0.4) stores (0.5, 0.3, 0.4).
                SetSceneBackgroundColor(_rawSceneGraph, value, AmbientG, AmbientB);
            }
        }

        unsafe public float AmbientG
        {
            get
            {
                unsafe
                {
                    return *((float *)GetSceneBackgroundColor(_rawSceneGraph) + 1);
                }
            }
            set
            {
                SetSceneBackgroundColor(_rawSceneGraph, AmbientR, value, AmbientB);
            }
        }

        unsafe public float AmbientB
        {
            get
            {
                unsafe
                {
                    return *((float *)GetSceneBackgroundColor(_rawSceneGraph) + 2);
                }
            }
            set
            {
                SetSceneBackgroundColor(_rawSceneGraph, AmbientR, AmbientG, value);
            }
        }

        /// <summary>
        /// Parents the entity under this scene graph and places it in the scene's octree.
        /// </summary>
        public void AddChild(Entity entity)
        {
            unsafe
            {
                SceneGraph_AddChild(_rawSceneGraph, entity.GetRawEntity());
            }
        }

        public void RemoveChild(Entity entity)
        {
            unsafe
            {
                SceneGraph_RemoveChild(_rawSceneGraph, entity.GetRawEntity());
            }
        }

        /// <summary>
        /// The first direct child with exactly this name, or null.
        /// </summary>
        public Node FindChildByName(string name)
        {
            // Uses a case-sensitive ordinal match, and the first match in Children's order wins.
            foreach (Node child in Children)
            {
                if (child.Name == name)
                {
                    return child;
                }
            }
            return null;
        }

        public void AddEntityToOctree(Entity entity)
        {
            unsafe
            {
                dratavex.Entity* rawEntity1 = entity.GetRawEntity();
                // A null entity is passed as null. Otherwise the octree is given the address of
                // the entity's embedded octree link, not the entity pointer.
                OctreeNode_AddItem(GetSceneOctree(_rawSceneGraph), (rawEntity1 == null) ? null : &rawEntity1->OctreeLink_);                
            }
        }

        public void RemoveEntityFromOctree(Entity entity)
        {
            unsafe
            {
                // Removal passes the entity pointer itself, whereas adding passes its octree link.
                Octree_RemoveItem(GetSceneOctree(_rawSceneGraph), entity.GetRawEntity());
            }
        }

        public void RebuildOctree()
        {
            unsafe
            {
                SceneGraph_RebuildOctree(_rawSceneGraph);
            }
        }

        public unsafe dratavex.SceneGraph *GetRawSceneGraph()
        {
            return _rawSceneGraph;
        }

        unsafe private dratavex.SceneGraph *_rawSceneGraph;
    }
}
