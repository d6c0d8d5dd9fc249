using System;
using System.Collections.Generic;

using System.IO;
using Dratavex.Theme;
using Dratavex.Utils;

namespace JalleNix
{
    /// <summary>
    /// Class for building a cscript file incrementally.
    /// </summary>
    public class CScriptFileBuilder : ICScriptElement
    {
        /// <summary>
        /// Construct an instance of this class
        /// </summary>
        public CScriptFileBuilder()
        {
        }

        /// <summary>
        /// Add a childElement this element
        /// </summary>
        /// <param name="childElement">Child element to add to the element</param>
        public void AddChildElement(ICScriptElement childElement)
        {
            // Only conditionals, functions and plain lines can be top-level elements. Any other
            // type throws, so the file never holds an element it cannot write.
            if (   childElement is CScriptConditional
                || childElement is CScriptFunction
                || childElement is CScriptLine)
            {
                childElements.Add(childElement);
                return;
            }

            throw new ApplicationException("Attempt to add invalid child element type for CScriptFileBuilder");
        }

        /// <summary>
        /// Add a line to the file
        /// </summary>
        /// <param name="text">The text to use for the line</param>
        /// <returns>A CScriptLine instance which was added.</returns>
        public CScriptLine AddLine(string text)
        {
            CScriptLine newLine = new CScriptLine(text);

            AddChildElement(newLine);
            return newLine;
        }

        /// <summary>
        /// Add a conditional to the file
        /// </summary>
        /// <param name="conditional">The text to use for the condition</param>
        /// <returns>A CScriptConditional instance which was added.</returns>
        public CScriptConditional AddConditional(string conditional)
        {
            CScriptConditional newConditional = new CScriptConditional(conditional);

            AddChildElement(newConditional);
            return newConditional;
        }

        /// <summary>
        /// Add a function to the file
        /// </summary>
        /// <param name="functionSig">The text to use for the function signature</param>
        /// <returns>A CScriptFunction instance which was added.</returns>
        public CScriptFunction AddFunction(string functionSig)
        {
            // An empty comment is passed so both overloads build the function the same way.
            return AddFunction(functionSig, "");
        }

        /// <summary>
        /// Add a function to the file
        /// </summary>
        /// <param name="functionSig">The text to use for the function signature</param>
        /// <param name="functionComment">The text to display at the top of the function in the form of a comment</param>
        /// <returns>A CScriptFunction instance which was added.</returns>
        public CScriptFunction AddFunction(string functionSig, string functionComment)
        {
            CScriptFunction newFunction = new CScriptFunction(functionSig, functionComment);

            // The element is returned after it is added, so the caller can keep filling it. Its
            // contents are written later, when WriteToFile runs.
            AddChildElement(newFunction);
            return newFunction;
        }

        /// <summary>
        /// Write data that describes this class out to a HierarchicalTextWriter
        /// </summary>
        /// <param name="writer">The text writer.</param>
        public void WriteData(HierarchicalTextWriter writer)
        {
            // should never happen... CScriptFileBuilder is a top level item
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Write this instance of the class to a file
        /// </summary>
        /// <param name="pathName">The path name to use for the new file</param>
        public void WriteToFile(string pathName)
        {
            HierarchicalTextWriter writer
                = new HierarchicalTextWriter(WinLatinFile.CreateText(pathName));

            // The header gives the file name, the product name and the current local time, so the
            // file changes on every write even when nothing else has changed.
            writer.WriteLine("//-------------------------------------------------------------------------------");
            writer.WriteLine(string.Format("// {0} created by {1} Authoring Tool {2}",
                                 Path.GetFileName(pathName),
                                 ThemeManager.ProductName,
                                 DateTime.Now));
            writer.WriteLine("//-------------------------------------------------------------------------------");
            writer.WriteLine("");

            // Top-level elements are written in the order they were added.
            foreach (ICScriptElement element in childElements)
            {
                element.WriteData(writer);
            }

            // If WriteData throws on an element, this Close is never reached and the writer stays
            // open.
            writer.Close();
        }

        // An list of element objects which represent the top
        //  level elements that appear in the outputted file.
        List<ICScriptElement> childElements = new List<ICScriptElement>();
    }
}
