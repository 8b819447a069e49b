/*
 * Builds add-in forms by reflection and checks that they load their designer resources. Each
 * listed form must declare at least one ImageList field, and each such field must hold images; one
 * dialog must come up with its four controls. Construct looks the type up by name in the add-in's
 * assembly and calls its first constructor with default arguments.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Rational.Test.Ft.VisualStudio;
using Xunit;

namespace Tests
{
	public class ResourceTests
	{
		[Theory]
		[InlineData("SuperScript.SelectHelperSuperclassDialog")]
		[InlineData("Map.SelectMapDialog")]
		[InlineData("Map.NewMapCopyTestObjectsPageControl")]
		[InlineData("Map.MergeMapSelectPageControl")]
		[InlineData("Dp.DpAssociateScriptPageControl")]
		[InlineData("Dp.DpUpdateAssociateScriptPageControl")]
		[InlineData("Dp.SelectDatapoolDialog")]
		[InlineData("Launcher.SelectLogPageControl")]
		[InlineData("DataTransfer.ExportPageControl")]
		[InlineData("DataTransfer.ImportOverwritePageControl")]
		[InlineData("Log.OpenComparatorDialog")]
		[InlineData("Dialogs.ClearCaseDetailsDialog")]
		public void FormsLoadTheirImageLists(string name)
		{
			Control form = Construct(name);
			int lists = 0;
			// GetFields on the form's own type does not return private fields declared on base
			// classes, so only ImageLists declared on the form's type or visible from it are
			// counted.
			foreach (FieldInfo field in form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
				if (field.FieldType == typeof(ImageList))
				{
					lists++;
					Assert.True(((ImageList)field.GetValue(form)).Images.Count > 0, name + "." + field.Name);
				}
			Assert.True(lists > 0, name);
		}

		[Fact]
		public void CheckinPreferencesDialogReadsItsDesignerResources()
		{
			Form form = (Form)Construct("Dialogs.CheckinPreferencesDialog");
			Assert.Equal(4, form.Controls.Count);
			Assert.True(form.ClientSize.Width > 0);
		}

		private static Control Construct(string name)
		{
			// Passing true makes GetType throw on an unknown name, so a misspelled InlineData
			// fails at once instead of giving null.
			Type type = typeof(RftNet).Assembly.GetType("Rational.Test.Ft.VisualStudio." + name, true);
			ConstructorInfo ctor = type.GetConstructors()[0];
			// Every argument is left null, which Invoke turns into the default value for
			// value-type parameters.
			object[] args = new object[ctor.GetParameters().Length];
			// The comparator dialog needs a real log folder holding one actual verification-point
			// file, so it gets a fresh temp folder as its first argument.
			if (name == "Log.OpenComparatorDialog")
			{
				string log = Path.Combine(Path.GetTempPath(), "rft-tests", Guid.NewGuid().ToString("N"));
				Directory.CreateDirectory(log);
				File.WriteAllText(Path.Combine(log, "vp1.actual.rftvp"), "");
				args[0] = log;
			}
			return (Control)ctor.Invoke(args);
		}
	}
}
