/*
 * Shares one Visual Studio automation object across the package through a lazily created single
 * instance. SetDTE stores the object and GetDTE returns it, or null until SetDTE has run.
 * GetMainWindowHWnd throws in that case instead of returning.
 */
using System;
using EnvDTE;

namespace Rational.Test.Ft.VisualStudio.Cm {
    public class CMDTEHolder {
        private DTE m_DTE;
        private static CMDTEHolder m_CMDTEInstance;

        protected CMDTEHolder() {
        }

        public void SetDTE(DTE DTE) {
            m_DTE = DTE;
        }

        public static CMDTEHolder GetInstance() {
            if (m_CMDTEInstance != null) {
                return m_CMDTEInstance;
            }
            m_CMDTEInstance = new CMDTEHolder();
            return m_CMDTEInstance;
        }

        public DTE GetDTE() {
            return m_DTE;
        }

	public IntPtr GetMainWindowHWnd() {
	    if (m_DTE == null) {
		throw new RationalTestException("Unable to complete the current operation because of an internal error.");
	    }
	    return m_DTE.MainWindow.HWnd;
      }
    }
}
