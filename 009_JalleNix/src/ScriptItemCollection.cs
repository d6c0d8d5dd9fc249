/*
 * Holds an ordered list of script items and flattens it into plain commands for output. Resolve
 * replaces each ScriptEvent with the items returned by that event's own Resolve. It repeats the
 * pass until a pass finds no events, so events that expand into more events are flattened too. The
 * same pass rewrites any command that assigns TextToDisplay with a braced placeholder into a
 * series of AppendString calls. ToString casts every item to ScriptCommand, so it relies on
 * Resolve having run first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

namespace JalleNix
{
	public partial class ScriptItemCollection
	{
		private List<ScriptItem> scriptItems;

		public List<ScriptItem> ScriptItems
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return this.scriptItems; }
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ScriptItemCollection()
		{
			this.scriptItems = new List<ScriptItem>();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Add(ScriptItem scriptItem)
		{
			this.scriptItems.Add(scriptItem);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Resolve(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase logicDatabase)
		{
			bool resolvedAny = true;
			// Each pass returns true only if it expanded at least one event, so the loop ends
			// after the first pass that finds none.
			while (resolvedAny)
				resolvedAny = this.ResolveInternal(platform, variableCollection, logicDatabase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			string script = "";
			foreach (ScriptCommand scriptCommand in this.scriptItems)
			{
				// Each command is indented with a tab and ends with CRLF.
				script += "\t" + scriptCommand.ScriptText + "\r\n";
			}
			return script;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ResolveInternal(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase logicDatabase)
		{
			bool resolvedAny = false;
			List<ScriptItem> list = new List<ScriptItem>();
			foreach (ScriptItem scriptItem in this.scriptItems)
			{
				if (scriptItem is ScriptCommand)
				{
					ScriptCommand command = (ScriptCommand)scriptItem;
					// Only the first "{" and the first "}" in the text are used to find the
					// placeholder.
					if (command.ScriptText.Contains("TextToDisplay := ") && (command.ScriptText.Contains("{") && command.ScriptText.Contains("}")))
					{
						int assignIndex = command.ScriptText.IndexOf(" :=");
						string target = command.ScriptText.Substring(0, assignIndex);
						int openIndex = command.ScriptText.IndexOf("{");
						// The literal text starts 4 characters past " :=", skipping " := ". For `X
						// := "Hi {v} there"`, before is `"Hi ` and after is ` there"`.
						string before = command.ScriptText.Substring(assignIndex + 4, openIndex - (assignIndex + 4));
						int closeIndex = command.ScriptText.IndexOf("}");
						string variableName = command.ScriptText.Substring(openIndex + 1, closeIndex - (openIndex + 1));
						string after = command.ScriptText.Substring(closeIndex + 1, command.ScriptText.Length - (closeIndex + 1));
						// For TextToDisplay := "Hi {v} there", this yields TextToDisplay := "",
						// then AppendString( TextToDisplay, "Hi " ), AppendString( TextToDisplay,
						// vLogicVariableValue ) and AppendString( TextToDisplay, " there" ). All
						// four lines go into one command, separated by CRLF.
						string expanded = string.Format("{0} := \"\"\r\nAppendString( {0}, {1}\" )\r\nAppendString( {0}, {2}LogicVariableValue )\r\nAppendString( {0}, \"{3} )\r\n", target, before, variableName, after);
						ScriptCommand scriptCommand = new ScriptCommand(expanded);
						list.Add(scriptCommand);
					}
					else
						list.Add(scriptItem);
				}
				else if (scriptItem is ScriptEvent)
				{
					List<ScriptItem> resolvedItems = ((ScriptEvent)scriptItem).Resolve(platform, variableCollection, logicDatabase);
					list.AddRange(resolvedItems);
					resolvedAny = true;
				}
			}
			// The list is replaced as a whole rather than edited in place, because it was being
			// enumerated. Items that are neither commands nor events are not carried over.
			this.scriptItems = list;
			return resolvedAny;
		}
	}
}
