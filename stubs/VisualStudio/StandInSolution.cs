// Part of the stand-in Visual Studio (not the real host): the solution over a folder. Its
// datastore projects are the *.rftvs files found in the folder and those opened since, kept in
// the solution file; the VB projects beside them are *.vbproj files whose root namespace and
// references are kept in the file itself.
using System;
using System.Collections;
using System.Linq;
using System.IO;
using System.Xml;
using EnvDTE;
using VSLangProj;

namespace VisualStudio
{
	internal class StandInSolution
	{
		public const string DatastoreKind = "{A28023F0-4D3B-4fbf-9E03-5E9DEA7EDDC0}";
		public const string VBKind = "{F184B08F-C81C-45F6-A57F-5ABD9991F28F}";

		private readonly string folder;
		private readonly ArrayList projects = new ArrayList();

		public StandInSolution(string folder)
		{
			this.folder = folder;
			Directory.CreateDirectory(folder);
			if (File.Exists(FullName))
			{
				foreach (string line in File.ReadAllLines(FullName))
					if (line.Trim().Length > 0 && File.Exists(line.Trim()))
						Add(line.Trim());
			}
			foreach (string dir in new string[] { folder }.Concat(Directory.GetDirectories(folder)))
				foreach (string file in Directory.GetFiles(dir, "*.rftvs"))
					Add(file);
			Store();
		}

		public string FullName
		{
			get { return Path.Combine(folder, new DirectoryInfo(folder).Name + ".sln"); }
		}

		public string FileName { get { return FullName; } }

		public object Projects
		{
			get { return new StandInProjects(projects); }
		}

		/// <summary>
		/// Adds an existing project file to this solution and rewrites the solution file, unlike
		/// EnvDTE's Solution.Open, which opens a solution file (AddFromFile is the call that adds a
		/// project there).
		/// </summary>
		public void Open(string projectFile)
		{
			if (!File.Exists(projectFile))
				throw new FileNotFoundException("The project file does not exist.", projectFile);
			Add(projectFile);
			Store();
		}

		public void Remove(Project project)
		{
			StandInProject found = Find(project.FullName);
			if (found != null)
				projects.Remove(found);
			Store();
		}

		/// <summary>
		/// The project whose folder holds the file, or null.
		/// </summary>
		public StandInProject ProjectOf(string file)
		{
			string path = Path.GetFullPath(file);
			foreach (StandInProject project in projects)
				if (path.StartsWith(Path.GetDirectoryName(project.FullName) + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase))
					return project;
			return null;
		}

		public StandInProjects VBProjects()
		{
			ArrayList vb = new ArrayList();
			foreach (StandInProject project in projects)
				foreach (string file in Directory.GetFiles(Path.GetDirectoryName(project.FullName), "*.vbproj"))
					vb.Add(new StandInProject(file));
			return new StandInProjects(vb);
		}

		private StandInProject Find(string fullName)
		{
			foreach (StandInProject project in projects)
				if (String.Compare(project.FullName, Path.GetFullPath(fullName), true) == 0)
					return project;
			return null;
		}

		private void Add(string projectFile)
		{
			if (Find(projectFile) == null)
				projects.Add(new StandInProject(Path.GetFullPath(projectFile)));
		}

		/// <summary>
		/// The solution file written here is only a list of full project paths, one per line, which
		/// the constructor reads back; a real Visual Studio .sln file has its own text format with
		/// project and configuration sections.
		/// </summary>
		private void Store()
		{
			StringWriter text = new StringWriter();
			foreach (StandInProject project in projects)
				text.WriteLine(project.FullName);
			File.WriteAllText(FullName, text.ToString());
		}
	}

	internal class StandInProjects : IEnumerable
	{
		private readonly ArrayList projects;

		public StandInProjects(ArrayList projects)
		{
			this.projects = projects;
		}

		public ArrayList Items { get { return projects; } }
		public int Count { get { return projects.Count; } }

		/// <summary>
		/// By 1-based index or by name.
		/// </summary>
		public object Item(object index)
		{
			if (index is int)
				return projects[(int)index - 1];
			foreach (StandInProject project in projects)
				if (project.Name == index.ToString())
					return project;
			throw new ArgumentException("No project " + index);
		}

		public IEnumerator GetEnumerator()
		{
			ArrayList seen = new ArrayList();
			foreach (StandInProject project in projects)
				seen.Add(Forwarder.As<Project>(project));
			return seen.GetEnumerator();
		}
	}

	internal class StandInProject
	{
		private readonly string file;

		public StandInProject(string file)
		{
			this.file = file;
		}

		public string FullName { get { return file; } }
		public string FileName { get { return file; } }
		public string Name { get { return Path.GetFileNameWithoutExtension(file); } }

		public string Kind
		{
			get { return file.EndsWith(".vbproj", StringComparison.OrdinalIgnoreCase) ? StandInSolution.VBKind : StandInSolution.DatastoreKind; }
		}

		public object Properties
		{
			get { return new StandInProjectProperties(this); }
		}

		public object Object
		{
			get { return Forwarder.As<VSProject>(new StandInVSProject(this)); }
		}

		public XmlDocument Load()
		{
			XmlDocument doc = new XmlDocument();
			if (new FileInfo(file).Length > 0)
				doc.Load(file);
			if (doc.DocumentElement == null)
				doc.AppendChild(doc.CreateElement("Project"));
			return doc;
		}

		public void Save(XmlDocument doc)
		{
			doc.Save(file);
		}
	}

	/// <summary>
	/// The project's properties, kept as elements of the project file.
	/// </summary>
	internal class StandInProjectProperties
	{
		private readonly StandInProject project;

		public StandInProjectProperties(StandInProject project)
		{
			this.project = project;
		}

		/// <summary>
		/// Only RootNamespace of a VB project is answered; any other name, and any name on a
		/// datastore project, throws ArgumentException, whereas a real Visual Studio project
		/// exposes many properties through this collection.
		/// </summary>
		public object Item(object name)
		{
			if (project.Kind != StandInSolution.VBKind || name.ToString() != "RootNamespace")
				throw new ArgumentException("No property " + name);
			return new StandInProjectProperty(project, name.ToString());
		}
	}

	internal class StandInProjectProperty
	{
		private readonly StandInProject project;
		private readonly string name;

		public StandInProjectProperty(StandInProject project, string name)
		{
			this.project = project;
			this.name = name;
		}

		public object Value
		{
			get
			{
				XmlNode node = project.Load().DocumentElement.SelectSingleNode("PropertyGroup/" + name);
				return node == null ? "" : node.InnerText;
			}
			set
			{
				XmlDocument doc = project.Load();
				XmlNode group = doc.DocumentElement.SelectSingleNode("PropertyGroup");
				if (group == null)
					group = doc.DocumentElement.AppendChild(doc.CreateElement("PropertyGroup"));
				XmlNode node = group.SelectSingleNode(name);
				if (node == null)
					node = group.AppendChild(doc.CreateElement(name));
				node.InnerText = value.ToString();
				project.Save(doc);
			}
		}
	}

	internal class StandInVSProject
	{
		private readonly StandInProject project;

		public StandInVSProject(StandInProject project)
		{
			this.project = project;
		}

		public object References
		{
			get { return new StandInReferences(project); }
		}
	}

	/// <summary>
	/// The references of a VB project, kept as Reference elements of the project file.
	/// </summary>
	internal class StandInReferences
	{
		private readonly StandInProject project;

		public StandInReferences(StandInProject project)
		{
			this.project = project;
		}

		private XmlNodeList Nodes(XmlDocument doc)
		{
			return doc.DocumentElement.SelectNodes("ItemGroup/Reference");
		}

		public int Count
		{
			get { return Nodes(project.Load()).Count; }
		}

		public object Item(object index)
		{
			XmlElement node = (XmlElement)Nodes(project.Load())[(int)index - 1];
			return new StandInReference(project, node.GetAttribute("Include"));
		}

		public object Find(string path)
		{
			foreach (XmlElement node in Nodes(project.Load()))
				if (String.Compare(node.GetAttribute("Include"), path, true) == 0)
					return new StandInReference(project, path);
			return null;
		}

		public object Add(string path)
		{
			XmlDocument doc = project.Load();
			XmlNode group = doc.DocumentElement.SelectSingleNode("ItemGroup");
			if (group == null)
				group = doc.DocumentElement.AppendChild(doc.CreateElement("ItemGroup"));
			XmlElement node = doc.CreateElement("Reference");
			node.SetAttribute("Include", path);
			group.AppendChild(node);
			project.Save(doc);
			return new StandInReference(project, path);
		}
	}

	internal class StandInReference
	{
		private readonly StandInProject project;
		private readonly string path;

		public StandInReference(StandInProject project, string path)
		{
			this.project = project;
			this.path = path;
		}

		public string Path { get { return path; } }

		/// <summary>
		/// Kept as the reference's Private element, as in MSBuild project files.
		/// </summary>
		public bool CopyLocal
		{
			get
			{
				XmlElement node = Node(project.Load());
				return node == null || node["Private"] == null || node["Private"].InnerText != "False";
			}
			set
			{
				XmlDocument doc = project.Load();
				XmlElement node = Node(doc);
				if (node["Private"] == null)
					node.AppendChild(doc.CreateElement("Private"));
				node["Private"].InnerText = value ? "True" : "False";
				project.Save(doc);
			}
		}

		public void Remove()
		{
			XmlDocument doc = project.Load();
			XmlElement node = Node(doc);
			node.ParentNode.RemoveChild(node);
			project.Save(doc);
		}

		private XmlElement Node(XmlDocument doc)
		{
			foreach (XmlElement node in doc.DocumentElement.SelectNodes("ItemGroup/Reference"))
				if (String.Compare(node.GetAttribute("Include"), path, true) == 0)
					return node;
			return null;
		}
	}
}
