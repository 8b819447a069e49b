using System;

namespace Rational.Test.Ft.VisualStudio.Cm.SCC
{
	/// <summary>
	/// Where the host's source-control commands start: a command code on the paths selected in
	/// the Solution Explorer.
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class SccProvider
	{
		/// <summary>
		/// Runs the command on the paths; false when it is cancelled in the details dialog or
		/// fails.
		/// </summary>
		public bool RunCommand(CShpSCCCOMMAND command, string[] paths, string comment)
		{
			CMOperation operation;
			switch (command)
			{
				case CShpSCCCOMMAND.SCC_COMMAND_GET: operation = CMOperation.UPDATE_OPERATION; break;
				case CShpSCCCOMMAND.SCC_COMMAND_CHECKOUT:
					operation = ClearCasePreferencesMgr.GetInstance().GetReserved() ? CMOperation.CHECKOUT_RESERVED_OPERATION : CMOperation.CHECKOUT_UNRESERVED_OPERATION;
					break;
				case CShpSCCCOMMAND.SCC_COMMAND_CHECKIN: operation = CMOperation.CHECKIN_OPERATION; break;
				case CShpSCCCOMMAND.SCC_COMMAND_UNCHECKOUT: operation = CMOperation.UNCHECKOUT_OPERATION; break;
				case CShpSCCCOMMAND.SCC_COMMAND_ADD: operation = CMOperation.ADDTOCM_OPERATION; break;
				case CShpSCCCOMMAND.SCC_COMMAND_REMOVE: operation = CMOperation.REMOVE_OPERATION; break;
				default: return false;
			}
			SelectionItemMgr selection = new SelectionItemMgr();
			foreach (string path in paths)
				selection.Append(path);
			selection.BuildSelectionList(operation, comment);
			if (selection.DoesProblemCauseCancel())
				return false;
			selection.Run();
			return !selection.IsProblemInOperation();
		}

		/// <summary>
		/// Shows the options of a command: the checkout, undo-checkout and check-in preferences,
		/// or all source-control preferences for SCC_COMMAND_OPTIONS.
		/// </summary>
		public void GetCommandOptions(CShpSCCCOMMAND command)
		{
			ClearCasePreferencesMgr.GetInstance().Show(command);
		}
	}
}
