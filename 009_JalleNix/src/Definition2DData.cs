/*
 * Abstract base for named 2D definitions: it holds the name, and each subclass writes its own text
 * block through a HierarchicalTextWriter.
 */
using System;
using System.Windows.Forms;
using Dratavex.Utils;
using Dratavex.Engine;

namespace JalleNix
{
    public abstract class Definition2DData
    {
        private String name;


        public abstract void WriteData(HierarchicalTextWriter writer);


        public Definition2DData(String name)
        {
            this.name = name;
        }


        public String Name { get { return name; } set { name = value; } }
    }
}
