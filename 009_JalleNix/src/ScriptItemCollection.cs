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

		/// <summary>
		/// Repeats passes until one resolves no events, because resolved events can produce further
		/// events.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Resolve(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase logicDatabase)
		{
			bool flag1 = true;
			while (flag1)
				flag1 = this.ResolveInternal(platform, variableCollection, logicDatabase);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			string text1 = "";
			// Assumes every item is a ScriptCommand; any other item type makes the cast throw.
			foreach (ScriptCommand scriptCommand in this.scriptItems)
			{
				// Each command is tab-indented and ends with CRLF.
				text1 += "\t" + scriptCommand.ScriptText + "\r\n";
			}
			return text1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool ResolveInternal(JourneyExporter.Platform platform, VariableCollection variableCollection, LogicDatabase logicDatabase)
		{
			bool flag1 = false;
			List<ScriptItem> list = new List<ScriptItem>();
			foreach (ScriptItem scriptItem in this.scriptItems)
			{
				if (scriptItem is ScriptCommand)
				{
					ScriptCommand command = (ScriptCommand)scriptItem;
					// Expands a single {name} template inside a TextToDisplay assignment into
					// appends of the text before it, the variable's value and the text after it.
					if (command.ScriptText.Contains("TextToDisplay := ") && (command.ScriptText.Contains("{") && command.ScriptText.Contains("}")))
					{
						int num = command.ScriptText.IndexOf(" :=");
						string str1 = command.ScriptText.Substring(0, num);
						int startIndex = command.ScriptText.IndexOf("{");
						// The literal text starts 4 characters past " :=", skipping " := ". For `X
						// := "Hi {v} there"`, str2 is `"Hi ` and str4 is ` there"`.
						string str2 = command.ScriptText.Substring(num + 4, startIndex - (num + 4));
						// Only the first braces are handled; any later braces stay in the tail
						// text.
						int length = command.ScriptText.IndexOf("}");
						string str3 = command.ScriptText.Substring(startIndex + 1, length - (startIndex + 1));
						string str4 = command.ScriptText.Substring(length + 1, command.ScriptText.Length - (length + 1));
						// The halves of the original quoted literal are re-closed by the added
						// quote characters, and the braced name gets the LogicVariableValue
						// suffix.
						string str5 = string.Format("{0} := \"\"\r\nAppendString( {0}, {1}\" )\r\nAppendString( {0}, {2}LogicVariableValue )\r\nAppendString( {0}, \"{3} )\r\n", str1, str2, str3, str4);
						ScriptCommand scriptCommand = new ScriptCommand(str5);
						list.Add(scriptCommand);
					}
					else
						list.Add(scriptItem);
				}
				else if (scriptItem is ScriptEvent)
				{
					List<ScriptItem> resolvedItems = ((ScriptEvent)scriptItem).Resolve(platform, variableCollection, logicDatabase);
					list.AddRange(resolvedItems);
					// An event was resolved, so another pass is required.
					flag1 = true;
				}
			}
			this.scriptItems = list;
			return flag1;
		}
	}
}
