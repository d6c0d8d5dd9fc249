/*
 * Holds references to three vertices, fixed at construction. Vertex is a class, so a change made
 * to a vertex shows through every triangle that shares it.
 */
namespace Dratavex.Geometry
{
    public class Triangle
    {
        private Vertex vertex1;
        private Vertex vertex2;
        private Vertex vertex3;

        public Triangle(Vertex vertex1, Vertex vertex2, Vertex vertex3)
        {
            this.vertex1 = vertex1;
            this.vertex2 = vertex2;
            this.vertex3 = vertex3;
        }

        public Vertex Vertex1 { get { return vertex1; } }
        public Vertex Vertex2 { get { return vertex2; } }
        public Vertex Vertex3 { get { return vertex3; } }
    }
}
