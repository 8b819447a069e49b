// Part of the stand-in Visual Studio (not the real host): the DTE root object over a solution
// folder on disk, its main window, tool windows and editor settings.
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using EnvDTE;
using Rational.Test.Ft.VisualStudio;

namespace VisualStudio
{
	internal class StandInDte
	{
		public const string SolutionExplorerWindow = "{3AE79031-E1BC-11D0-8F78-00A0C9110057}";

		private readonly StandInSolution solution;
		private readonly StandInDocuments documents;
		private readonly Form mainWindow = new Form();
		private readonly Hashtable windows = new Hashtable();
		private readonly TextWriter output;
		private readonly StandInHierarchy hierarchy;

		public StandInDte(string solutionFolder, TextWriter output)
		{
			this.output = output;
			mainWindow.Text = "Visual Studio";
			IntPtr created = mainWindow.Handle;
			solution = new StandInSolution(Path.GetFullPath(solutionFolder));
			documents = new StandInDocuments(this);
			hierarchy = new StandInHierarchy(solution);
			Api = Forwarder.As<DTE>(this);
		}

		/// <summary>
		/// This object as the add-in sees it.
		/// </summary>
		public DTE Api { get; private set; }

		/// <summary>
		/// The host's main window, whose thread carries out the host's calls.
		/// </summary>
		public Form MainForm { get { return mainWindow; } }

		public StandInSolution SolutionModel { get { return solution; } }
		public StandInDocuments DocumentModel { get { return documents; } }

		public object Solution { get { return solution; } }
		public object Documents { get { return documents; } }
		public object ActiveDocument { get { return documents.Active; } }
		public object Application { get { return this; } }
		public object ItemOperations { get { return new StandInItemOperations(this); } }
		public object Windows { get { return this; } }
		public object Find { get { return documents.Find; } }
		public int LocaleID { get { return 1033; } }
		public string Version { get { return "8.0"; } }

		public object MainWindow
		{
			get { return GetWindow("MainWindow"); }
		}

		/// <summary>
		/// Windows.Item: the Solution Explorer shows the solution's tree; any other window is a
		/// plain tool window that can be shown and hidden.
		/// </summary>
		public object Item(object kind)
		{
			return GetWindow(kind.ToString().ToUpperInvariant());
		}

		private StandInWindow GetWindow(string kind)
		{
			StandInWindow window = (StandInWindow)windows[kind];
			if (window == null)
			{
				object content = kind == SolutionExplorerWindow ? Forwarder.As<UIHierarchy>(hierarchy) : null;
				window = new StandInWindow(kind == "MainWindow" ? mainWindow : null, content);
				windows[kind] = window;
			}
			return window;
		}

		/// <summary>
		/// The add-in that the host loaded, which the host's commands call.
		/// </summary>
		public RftNet Rft { get; set; }

		/// <summary>
		/// Carries out file.openproject, and File.AddEmptyScript and File.AddScriptUsingRecorder
		/// as the host does: a new script, empty or recorded, "Script&lt;n&gt;.vb" with the first
		/// free n, in the datastore selected in the Solution Explorer. Prints every other command.
		/// </summary>
		public void ExecuteCommand(string command, string args)
		{
			// As with the real host's COM objects, a call from another thread runs on the
			// host's thread.
			if (mainWindow.InvokeRequired)
			{
				mainWindow.Invoke((MethodInvoker)delegate { ExecuteCommand(command, args); });
				return;
			}
			if (String.Compare(command, "file.openproject", true) == 0)
			{
				solution.Open(args.Trim().Trim('"'));
				return;
			}
			if (command == "File.AddEmptyScript" || command == "File.AddScriptUsingRecorder")
			{
				string selected = hierarchy.Selected;
				StandInProject project = (StandInProject)((StandInProjects)solution.Projects).Item(selected.Substring(selected.IndexOf('\\') + 1));
				string datastore = Path.GetDirectoryName(project.FullName);
				int n = 1;
				while (File.Exists(Path.Combine(datastore, "Script" + n + ".vb")))
					n++;
				Rft.CreateScript(datastore, Path.Combine(datastore, "Script" + n + ".vb"), "vb", command == "File.AddEmptyScript", false);
				return;
			}
			output.WriteLine("command: " + command + (args == null || args.Length == 0 ? "" : " " + args));
		}

		public object OpenFile(string viewKind, string fileName)
		{
			return documents.Open(fileName).Window;
		}

		public object GetObject(string name)
		{
			if (name == "VBProjects")
				return Forwarder.As<Projects>(solution.VBProjects());
			throw new ArgumentException("The stand-in Visual Studio has no object " + name);
		}

		public object get_Properties(string category, string page)
		{
			Hashtable values = new Hashtable();
			if (category == "FontsAndColors" && page == "TextEditor")
			{
				values["FontFamily"] = "Courier New";
				values["FontSize"] = (short)10;
			}
			return new StandInProperties(values);
		}
	}

	internal class StandInItemOperations
	{
		private readonly StandInDte dte;

		public StandInItemOperations(StandInDte dte)
		{
			this.dte = dte;
		}

		public object OpenFile(string fileName, string viewKind)
		{
			return dte.OpenFile(viewKind, fileName);
		}
	}

	internal class StandInWindow
	{
		private readonly Form form;
		private readonly object content;
		private bool visible;

		public StandInWindow(Form form, object content)
		{
			this.form = form;
			this.content = content;
		}

		public IntPtr HWnd { get { return form == null ? IntPtr.Zero : form.Handle; } }
		public object Object { get { return content; } }

		public bool Visible
		{
			get { return visible; }
			set { visible = value; }
		}

		public void Activate()
		{
			visible = true;
		}
	}

	internal class StandInProperties : IEnumerable
	{
		private readonly Hashtable values;

		public StandInProperties(Hashtable values)
		{
			this.values = values;
		}

		public object Item(object name)
		{
			if (!values.ContainsKey(name))
				throw new ArgumentException("No property " + name);
			return new StandInProperty(values, name);
		}

		public IEnumerator GetEnumerator()
		{
			return values.Keys.GetEnumerator();
		}
	}

	internal class StandInProperty
	{
		private readonly Hashtable values;
		private readonly object name;

		public StandInProperty(Hashtable values, object name)
		{
			this.values = values;
			this.name = name;
		}

		public object Value
		{
			get { return values[name]; }
			set { values[name] = value; }
		}
	}
}
