/*
 * Builds a block of generated script: a statement line followed by a braced body of nested lines
 * and conditionals. Children are added in order through AddLine or AddConditional, both of which
 * go through AddChildElement. WriteData later writes the tree depth first through a shared
 * HierarchicalTextWriter, indenting each nesting level by one step.
 */
using System;
using System.Collections.Generic;
using Dratavex.Utils;

namespace JalleNix
{
    public class CScriptConditional : ICScriptElement
    {
        private string statement;
        private List<ICScriptElement> childElements;

        public CScriptConditional(string statement)
        {
            this.statement = statement;
            this.childElements = new List<ICScriptElement>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void AddChildElement(ICScriptElement childElement)
        {
            // Only lines and nested conditionals are accepted; any other element type raises an
            // ApplicationException and is not added.
            if (childElement is CScriptConditional || childElement is CScriptLine)
            {
                childElements.Add(childElement);
            }
            else
            {
                throw new System.ApplicationException("Attempt to add invalid child element type for CScriptConditional");
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CScriptLine AddLine(string text)
        {
            CScriptLine newline = new CScriptLine(text);
            AddChildElement(newline);
            return newline;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CScriptConditional AddConditional(string conditional)
        {
            // The nested conditional is returned so the caller can fill its own body after it has
            // been attached here.
            CScriptConditional newconditional = new CScriptConditional(conditional);
            AddChildElement(newconditional);
            return newconditional;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void WriteData(HierarchicalTextWriter writer)
        {
            writer.WriteLine(statement);
            writer.WriteLine("{");
            // The level is raised before the children and lowered after them, so the body sits one
            // step deeper than the braces; a blank line follows each closing brace.
            writer.NestedLevel += 1;
            foreach (ICScriptElement element in childElements)
            {
                element.WriteData(writer);
            }

            writer.NestedLevel = writer.NestedLevel-1;
            writer.WriteLine("}");
            writer.WriteLine("");
        }
    }
}
