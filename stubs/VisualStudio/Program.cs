// The stand-in Visual Studio (not the real host) and the host's part: it opens the solution
// folder named on the command line, creates the add-in's RftNet and calls Init, then reads
// calls, one a line ("MethodName arg1 arg2 ...", quotes around an argument with spaces, \" for a
// quote inside one), invokes each on that RftNet, or else on the source-control commands'
// SccProvider, or else on the IDE bridge that the engine calls back, and prints its result and
// out parameters (a string[] argument is written with ";" between its items). At the end of
// input it calls Terminate. As a real host's, its main thread runs a Windows Forms message loop
// and carries out the calls, one at a time, between the messages.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio;

[assembly: InternalsVisibleTo("Tests")]

namespace VisualStudio
{
	internal static class Program
	{
		[STAThread]
		private static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: devenv.exe <solution-folder>");
				return 2;
			}
			StandInDte dte = new StandInDte(args[0], Console.Out);
			RftNet rft = new RftNet();
			dte.Rft = rft;
			rft.Init(dte.Api);
			Rational.Test.Ft.VisualStudio.Cm.SCC.SccProvider scc = new Rational.Test.Ft.VisualStudio.Cm.SCC.SccProvider();
			Thread reader = new Thread(delegate()
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					if (line.Trim().Length > 0)
						dte.MainForm.Invoke((MethodInvoker)delegate
						{
							string result = null;
							foreach (object target in new object[] { rft, scc, rational_ide.GetIDE() })
								if (result == null || result.StartsWith("error: no method"))
									result = Call(target, line);
							Console.WriteLine(result);
						});
				}
				dte.MainForm.Invoke((MethodInvoker)delegate { rft.Terminate(); Application.ExitThread(); });
			});
			reader.IsBackground = true;
			reader.Start();
			dte.MainForm.Show();
			Application.Run();
			return 0;
		}

		/// <summary>
		/// Invokes one typed call and tells what it gave.
		/// </summary>
		public static string Call(object target, string line)
		{
			ArrayList words = new ArrayList();
			foreach (Match m in Regex.Matches(line, @"""((?:\\""|[^""])*)""|(\S+)"))
				words.Add(m.Groups[1].Success ? m.Groups[1].Value.Replace("\\\"", "\"") : m.Groups[2].Value);
			string name = (string)words[0];
			words.RemoveAt(0);
			foreach (MethodInfo method in target.GetType().GetMethods())
			{
				ParameterInfo[] parameters = method.GetParameters();
				int inCount = 0;
				foreach (ParameterInfo p in parameters)
					if (!p.IsOut) inCount++;
				if (method.Name != name || inCount != words.Count)
					continue;
				object[] values = new object[parameters.Length];
				int next = 0;
				try
				{
					for (int i = 0; i < parameters.Length; i++)
						if (!parameters[i].IsOut)
							values[i] = Convert((string)words[next++], parameters[i].ParameterType);
					object result = method.Invoke(target, values);
					string text = method.ReturnType == typeof(void) ? "ok" : "=> " + Show(result);
					for (int i = 0; i < parameters.Length; i++)
						if (parameters[i].IsOut || parameters[i].ParameterType.IsByRef)
							text += Environment.NewLine + parameters[i].Name + " = " + Show(values[i]);
					return text;
				}
				catch (TargetInvocationException e)
				{
					return "error: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message;
				}
				catch (Exception e)
				{
					return "error: " + e.GetType().Name + ": " + e.Message;
				}
			}
			return "error: no method " + name + " with " + words.Count + " arguments";
		}

		private static object Convert(string word, Type type)
		{
			if (type.IsByRef)
				type = type.GetElementType();
			if (word == "null" && !type.IsValueType)
				return null;
			if (type.IsEnum)
				return Enum.Parse(type, word, true);
			if (type == typeof(string[]))
				return word.Split(';');
			return System.Convert.ChangeType(word, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		private static string Show(object value)
		{
			return value == null ? "null" : value.ToString();
		}
	}
}
