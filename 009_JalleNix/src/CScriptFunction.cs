using System;
using System.Collections.Generic;
using Dratavex.Utils;

namespace JalleNix;

// CScript function represents a single function definition, with comments, signature and a body that includes a number of element types.
public class CScriptFunction : ICScriptElement
{
	// The comment on the function
	private string functionComment;
	
	// Method signature of function being defined
	private string functionSignature;
	
	// Child elements within this function
	private List<ICScriptElement> childElements;

	public CScriptFunction(string functionSignature, string functionComment)
	{
		this.functionSignature = functionSignature;
		this.functionComment = functionComment;
		childElements = new List<ICScriptElement>();
	}
	
	// Adds a child element to this function
	public void AddChildElement(ICScriptElement childElement)
	{
		// Type safety, these are the things allowed in CScript functions
		if (childElement is CScriptLine || childElement is CScriptConditional)
		{
			childElements.Add(childElement);
		}
		else
		{
			// Any other element type is rejected with an exception rather than silently skipped.
			throw new ApplicationException("Attempt to add invalid child element type for CScriptFunction");
		}
	}

	// Adds a line to this function's linear statements, with the souce text passed
	public CScriptLine AddLine(string text) {
		var line = new CScriptLine(text);
		// Going through AddChildElement keeps its type check as the one place children are
		// admitted.
		AddChildElement(line);
		return line;
	}
	
	// Adds a conditional to this function's linear statements, with the source text passed
	public CScriptConditional AddConditional(string conditional)
	{
		var conditionalContainer = new CScriptConditional (conditional);
		// The container is returned so the caller can fill in its body.
		AddChildElement(conditionalContainer);
		return conditionalContainer;
	}
	
	// Writes the object data to the text writer in the correct format for a CScript function
	// Note that, when this is called, you can assume the caller has advanced the text writer's indentation level to the level that this CScript function is sitting at
	public void WriteData(HierarchicalTextWriter writer)
	{
		// Write the comment for the function if we have one
		if (functionComment.Length > 0)
		{
			writer.WriteLine("// " + functionComment);
		}

		// Write the signature for this function
		writer.WriteLine("function " + functionSignature);

		// Open the code body with a line by itself, then nest one level for the statements of this block, but not the opening/closing braces themselves
		writer.WriteLine("{");
		// Only the statements are indented; both braces stay at the function's own level.
		writer.NestedLevel++;

		// Write out the rest of the elements
		foreach (var childElement in childElements)
		{
			// Children are written in the order they were added, so statement order follows the
			// order of AddLine and AddConditional calls.
			childElement.WriteData (writer);
		}
		
		// Close this block - first unnest the writer's nested level
		writer.NestedLevel--;
		// The level was restored just above, so the closing brace lines up with the opening one.
		writer.WriteLine("}");
		// The blank line separates this function from whatever the writer emits next.
		writer.WriteLine("");
	}
}
