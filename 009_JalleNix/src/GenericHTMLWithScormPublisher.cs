/*
 * Builds an HTML export page by joining three pieces of text: a fixed opening read from a template
 * file, a JavaScript GetLMSValue function generated from every GetScormDataNode in the logic
 * database, and a fixed closing template. The generated function is first written to Logic.txt
 * under the application's export data folder, closed, and then read back as text before the page
 * is written. Both methods follow the same steps. The second one uses the templates in the Java
 * subfolder and writes TW_Applet.html instead of generic.htm.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using Dratavex.Engine;
using Dratavex.Maths;
using Dratavex.Asset;
using Dratavex.Utils;
using Dratavex.IO;
using System.Security.Cryptography;
using CsException = System.Exception;

namespace JalleNix
{
internal class GenericHTMLWithScormPublisher
{
	public static void CreateHTMFile(String exportPathName, LogicDatabase logicDatabase)
	{
		String fileName = exportPathName + @"//generic.htm";
		
		// Creates the export folder first, so that writing the page at the end does not fail on a
		// missing directory.
		Directory.CreateDirectory(Path.GetDirectoryName(fileName));

		FileName.MakeFileWritable(fileName);

		//--------
		
		String preLogicFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "PreLogic.txt");
		String preLogicText = "";

		using (StreamReader streamReader = File.OpenText(preLogicFileName))
		{
			preLogicText = streamReader.ReadToEnd();

			// Adds two line breaks so the generated function starts on its own line after the
			// opening template.
			if (true)
				preLogicText += "\r\n\r\n";
		}
		
		//--------
		
		String assetLogicFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "Logic.txt");

		// NestedLevel is raised after each opening brace and lowered before the matching closing
		// brace. Every increment in this method is paired with a decrement, so the closing brace
		// of the function returns to the starting level.
		HierarchicalTextWriter assetLogicFile = new HierarchicalTextWriter(WinLatinFile.CreateText(assetLogicFileName));

		assetLogicFile.WriteLine("function GetLMSValue()");
		assetLogicFile.WriteLine("{");
		assetLogicFile.NestedLevel += 1;
		assetLogicFile.WriteLine("doLMSInitialize();");
		assetLogicFile.WriteLine("var result = \"\";");
		assetLogicFile.WriteLine("var value = \"\";");
		assetLogicFile.WriteLine("var errorCode = \"\";");
		assetLogicFile.WriteLine("var errorDescription = \"\";");
		assetLogicFile.WriteLine("");
		
		List<LogicNode> nodeList = new List<LogicNode>();
		
		if (true)
		{
			// Fills nodeList with matching nodes from the whole database, searching recursively.
			// The loop below then casts each entry to GetScormDataNode.
			logicDatabase.GetNodesOfTypeRecursive(typeof(GetScormDataNode), ref nodeList);
			
			Int32 nodeCount = 0;

			foreach (GetScormDataNode node in nodeList)
			{
				nodeCount += 1;

				String namePropValue = "";
				String lmsPropValue = "";

				// If a node has more than one variable or text property, the last one wins. If it
				// has none, the value stays an empty string and is written as is.
				foreach (NodeProperty nodeProp in node.Properties)
				{
					if (nodeProp is VariableProperty)
					{
						VariableProperty variableProp = (VariableProperty)nodeProp;
						namePropValue = variableProp.VariableName;
					}
					else if (nodeProp is TextProperty)
					{
						TextProperty textProp = (TextProperty)nodeProp;
						lmsPropValue = textProp.Text;
					}
				}

				// Only the first pair has no leading comma. For example, nodes named score and
				// time whose LMS values come back as 80 and an empty string make the function
				// return "score-80,time-0".
				if (nodeCount == 1)
					assetLogicFile.WriteLine(String.Format("result = result + \"{0}-\";", namePropValue));
				else
					assetLogicFile.WriteLine(String.Format("result = result + \",{0}-\";", namePropValue));

				assetLogicFile.WriteLine("");
				assetLogicFile.WriteLine(String.Format("value = doLMSGetValue(\"{0}\");", lmsPropValue));
				assetLogicFile.WriteLine("");

				assetLogicFile.WriteLine("errorCode = doLMSGetLastError();");
				// A non-zero error code only fills errorDescription. The value that was read is
				// still appended below.
				assetLogicFile.WriteLine("if (errorCode != \"0\")");
				assetLogicFile.WriteLine("{");
				assetLogicFile.NestedLevel += 1;
				assetLogicFile.WriteLine("errorDescription = doLMSGetErrorString(errorCode);");
				assetLogicFile.NestedLevel -= 1;
				assetLogicFile.WriteLine("}");
				// An empty LMS value becomes "0", so every name- entry in the result is followed
				// by a value.
				assetLogicFile.WriteLine("if (value == \"\")");
				assetLogicFile.NestedLevel = assetLogicFile.NestedLevel + 1;
				assetLogicFile.WriteLine("value = \"0\";");
				assetLogicFile.NestedLevel -= 1;
				assetLogicFile.WriteLine("");
				assetLogicFile.WriteLine("result = result + value;");
				assetLogicFile.WriteLine("");
			}

		}

		assetLogicFile.WriteLine("return result;");
		assetLogicFile.NestedLevel -= 1;
		assetLogicFile.WriteLine("}");
		assetLogicFile.WriteLine("");
		// Closing flushes the writer, so the read-back below sees the complete function text.
		assetLogicFile.Close();

		//--------

		String assetLogicText = "";

		using (StreamReader streamReader = File.OpenText(assetLogicFileName))
		{
			assetLogicText = streamReader.ReadToEnd();
		}

		String postLogicFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "PostLogic.txt");
		String postLogicText = "";

		using (StreamReader streamReader = File.OpenText(postLogicFileName))
		{
			postLogicText += streamReader.ReadToEnd();
		}

		//--------

		using (StreamWriter streamWriter = WinLatinFile.CreateText(fileName))
		{
			// Writes the opening template, the generated function and the closing template, in
			// that order, into the final page.
			streamWriter.Write(preLogicText);
			streamWriter.Write(assetLogicText);
			streamWriter.Write(postLogicText);
		}
	}

	/// <summary>
	/// Runs the same steps as CreateHTMFile but uses the Java templates. The file name is appended
	/// directly to exportPathName, so the caller's path must already end with a separator for the
	/// page to land inside that folder.
	/// </summary>
	public static void CreateJavaHTMFile(String exportPathName, LogicDatabase logicDatabase)
	{
		String fileName = exportPathName + @"TW_Applet.html";

		Directory.CreateDirectory(Path.GetDirectoryName(fileName));

		FileName.MakeFileWritable(fileName);

		//--------

		String preLogicFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "Java", "PreLogic.txt");
		String preLogicText = "";

		using (StreamReader streamReader = File.OpenText(preLogicFileName))
		{
			preLogicText = streamReader.ReadToEnd();

			if (true)
				preLogicText += "\r\n\r\n";
		}

		//--------

		String assetLogicFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "Java", "Logic.txt");

		HierarchicalTextWriter assetLogicFile = new HierarchicalTextWriter(WinLatinFile.CreateText(assetLogicFileName));

		assetLogicFile.WriteLine("function GetLMSValue()");
		assetLogicFile.WriteLine("{");
		assetLogicFile.NestedLevel += 1;
		assetLogicFile.WriteLine("doLMSInitialize();");
		assetLogicFile.WriteLine("var result = \"\";");
		assetLogicFile.WriteLine("var value = \"\";");

		if (true)
		{
			assetLogicFile.WriteLine("var errorCode = \"\";");
			assetLogicFile.WriteLine("var errorDescription = \"\";");
			assetLogicFile.WriteLine("");

			List<LogicNode> nodeList = new List<LogicNode>();

			// Collects the same node type as CreateHTMFile, so both pages produce the same result
			// string for the same database.
			logicDatabase.GetNodesOfTypeRecursive(typeof(GetScormDataNode), ref nodeList);

			Int32 nodeCount = 0;

			foreach (GetScormDataNode node in nodeList)
			{
				nodeCount += 1;

				String namePropValue = "";
				String lmsPropValue = "";

				foreach (NodeProperty nodeProp in node.Properties)
				{
					if (nodeProp is VariableProperty)
					{
						VariableProperty variableProp = (VariableProperty)nodeProp;
						namePropValue = variableProp.VariableName;
					}
					else if (nodeProp is TextProperty)
					{
						TextProperty textProp = (TextProperty)nodeProp;
						lmsPropValue = textProp.Text;
					}
				}

				// Uses the same comma rule as the HTML version: a comma comes before every name
				// except the first.
				if (nodeCount == 1)
					assetLogicFile.WriteLine(String.Format("result = result + \"{0}-\";", namePropValue));
				else
					assetLogicFile.WriteLine(String.Format("result = result + \",{0}-\";", namePropValue));

				assetLogicFile.WriteLine("");
				assetLogicFile.WriteLine(String.Format("value = doLMSGetValue(\"{0}\");", lmsPropValue));

				assetLogicFile.WriteLine("");

				assetLogicFile.WriteLine("errorCode = doLMSGetLastError();");
				assetLogicFile.WriteLine("if (errorCode != \"0\")");
				assetLogicFile.WriteLine("{");
				assetLogicFile.NestedLevel += 1;
				assetLogicFile.WriteLine("errorDescription = doLMSGetErrorString(errorCode);");
				assetLogicFile.NestedLevel -= 1;
				assetLogicFile.WriteLine("}");

				// Replaces a missing value with "0" here as well, keeping the name-value pairs
				// aligned.
				assetLogicFile.WriteLine("if (value == \"\")");
				assetLogicFile.NestedLevel = assetLogicFile.NestedLevel + 1;
				assetLogicFile.WriteLine("value = \"0\";");
				assetLogicFile.NestedLevel -= 1;
				assetLogicFile.WriteLine("");
				assetLogicFile.WriteLine("result = result + value;");
				assetLogicFile.WriteLine("");
			}
		}

		assetLogicFile.WriteLine("return result;");
		assetLogicFile.NestedLevel -= 1;
		assetLogicFile.WriteLine("}");
		assetLogicFile.WriteLine("");

        //----
        assetLogicFile.Close();

		String assetLogicText = "";

		// This reads back the text that was just closed above, so it must run after Close.
		using (StreamReader streamReader = File.OpenText(assetLogicFileName))
		{
			assetLogicText = streamReader.ReadToEnd();
		}

		String postLogicFileName = Path.Combine(Application.StartupPath, "AuthoringToolData", "FilesForExport", "Java", "PostLogic.txt");
		String postLogicText = "";

		using (StreamReader streamReader = File.OpenText(postLogicFileName))
		{
			postLogicText += streamReader.ReadToEnd();
		}

		//--------

		using (StreamWriter streamWriter = WinLatinFile.CreateText(fileName))
		{
			// Writes the three parts in the same order as the HTML version.
			streamWriter.Write(preLogicText);
			streamWriter.Write(assetLogicText);
			streamWriter.Write(postLogicText);
		}
	}
}
}
