// Part of the stand-in Visual Studio (not the real host): the Solution Explorer's tree over
// the solution folder. The root is the solution, its children the datastore projects, and
// below each the folders and files of the project's folder; a file is found by its name with
// or without its extension. One item at a time is selected.
using System;
using System.Collections;
using System.IO;
using EnvDTE;

namespace VisualStudio
{
	internal class StandInHierarchy
	{
		private readonly StandInSolution solution;

		public StandInHierarchy(StandInSolution solution)
		{
			this.solution = solution;
		}

		/// <summary>
		/// The path of the selected item, or null.
		/// </summary>
		public string Selected { get; set; }

		public object UIHierarchyItems
		{
			get { return new StandInHierarchyItems(this, new ArrayList { new StandInHierarchyItem(this, Path.GetFileNameWithoutExtension(solution.FullName), null) }); }
		}

		public object GetItem(string path)
		{
			string[] names = path.Split('\\');
			StandInHierarchyItem item = null;
			foreach (StandInHierarchyItem root in ((StandInHierarchyItems)UIHierarchyItems).Items)
				if (String.Compare(root.Name, names[0], true) == 0)
					item = root;
			for (int i = 1; item != null && i < names.Length; i++)
				item = item.Child(names[i]);
			if (item == null)
				throw new ArgumentException("The Solution Explorer has no item " + path);
			return item;
		}

		public ArrayList Children(StandInHierarchyItem parent)
		{
			ArrayList children = new ArrayList();
			if (parent.Folder == null)
			{
				foreach (StandInProject project in ((StandInProjects)solution.Projects).Items)
					children.Add(new StandInHierarchyItem(this, project.Name, Path.GetDirectoryName(project.FullName), parent));
				return children;
			}
			foreach (string dir in Directory.GetDirectories(parent.Folder))
				children.Add(new StandInHierarchyItem(this, Path.GetFileName(dir), dir, parent));
			foreach (string file in Directory.GetFiles(parent.Folder))
				children.Add(new StandInHierarchyItem(this, Path.GetFileName(file), file, parent));
			return children;
		}
	}

	internal class StandInHierarchyItems
	{
		private readonly StandInHierarchy hierarchy;

		public StandInHierarchyItems(StandInHierarchy hierarchy, ArrayList items)
		{
			this.hierarchy = hierarchy;
			Items = items;
		}

		public ArrayList Items { get; private set; }
		public int Count { get { return Items.Count; } }

		public object Item(object index)
		{
			if (index is int)
				return Items[(int)index - 1];
			foreach (StandInHierarchyItem item in Items)
				if (String.Compare(item.Name, index.ToString(), true) == 0)
					return item;
			throw new ArgumentException("No item " + index);
		}
	}

	internal class StandInHierarchyItem
	{
		private readonly StandInHierarchy hierarchy;
		private readonly StandInHierarchyItem parent;

		public StandInHierarchyItem(StandInHierarchy hierarchy, string name, string folder, StandInHierarchyItem parent = null)
		{
			this.hierarchy = hierarchy;
			this.parent = parent;
			Name = name;
			Folder = folder;
		}

		public string Name { get; private set; }

		/// <summary>
		/// The folder or file on disk; null for the solution.
		/// </summary>
		public string Folder { get; private set; }

		public string PathName
		{
			get { return parent == null ? Name : parent.PathName + "\\" + Name; }
		}

		public object UIHierarchyItems
		{
			get { return new StandInHierarchyItems(hierarchy, Folder == null || Directory.Exists(Folder) ? hierarchy.Children(this) : new ArrayList()); }
		}

		public bool IsSelected
		{
			get { return hierarchy.Selected == PathName; }
			set { hierarchy.Selected = value ? PathName : null; }
		}

		public void Select(vsUISelectionType how)
		{
			hierarchy.Selected = PathName;
		}

		public StandInHierarchyItem Child(string name)
		{
			foreach (StandInHierarchyItem child in ((StandInHierarchyItems)UIHierarchyItems).Items)
				if (String.Compare(child.Name, name, true) == 0 || String.Compare(Path.GetFileNameWithoutExtension(child.Name), name, true) == 0)
					return child;
			return null;
		}
	}
}
