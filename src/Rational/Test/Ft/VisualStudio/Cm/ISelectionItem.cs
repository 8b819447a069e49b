/*
 * Declares the members that a selectable item must provide: it reports its status, permission and
 * problems, saves and runs itself, and fills Windows Forms list views with its own entry and its
 * per-file details.
 */
using System;
using System.Windows.Forms;
using Rational.Test.Ft.Cm;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio.Cm
{
	/// <summary>
	/// ComVisible(false) keeps this interface out of COM type information, even where the assembly
	/// exposes other types to COM.
	/// </summary>
	[ComVisible(false)]
	public interface ISelectionItem
	{
		bool					GetDoesHaveDetails();
		String					GetElementName();
		void					Save();
		bool					ShouldDisplayRequestMastership();
		void					RequestMastership( SelectionItemMgr selectionItemMgr );

		bool					IsHijacked();
		bool					CanOperate();
		bool					IsProblem();

		String					GetDatastore();
		CMItemStatus			GetPermission();
		int						GetElementIconIndex();
		string					GetErrorMessage();
		void					Run();

		/// <summary>
		/// The detail returned here has the type that SetSelectedFile takes.
		/// </summary>
		ItemDetail				FindByName( String sFileName );
		void					SetSelectedFile( ItemDetail detail );

		void					AddToScriptViewer( ListView viewer, ListViewItem item );
		void					AddItemsToDetailViewer( ListView viewer );
		void					SelectDetailItemWithWorstProblem( ListView detailViewer, Label label );

		CMItemType				GetItemType();
		bool					UsesSharedMap();
		void					SetComment( String sComment );
		void					SetPreserveTime( bool bPreserveTime );
		void					SetConvertHijackToCheckout( bool bConvertHijackToCheckout );

		void					RefreshViewer( ListView itemViewer, Label labelError );
		String					MakeKey();
		void					FilteredAdd(FileLinkedList list);

		ItemAttributes			GetAttributes();
	}
}
