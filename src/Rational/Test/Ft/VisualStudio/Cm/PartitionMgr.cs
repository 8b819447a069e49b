/*
 * Groups selection items by the directory part of their keys. The result is a table from each
 * directory key to the ArrayList of items added under it, kept in the order they were added.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;

namespace Rational.Test.Ft.VisualStudio.Cm
{
    [ComVisible(false)]
    public class PartitionMgr
    {
        private Hashtable m_table = new Hashtable();
        
        public PartitionMgr()
        {
        }
        
        public System.Collections.IDictionaryEnumerator GetEnumerator()
        {
            return m_table.GetEnumerator();
        }
        
        /// <summary>
        /// Cuts the key at its last directory separator. On Windows, a key dir\sub\file.txt becomes
        /// dir\sub; a key without a separator is kept whole.
        /// </summary>
        private string MakeKey(ISelectionItem si)
        {
            string sKey = si.MakeKey();
            int nIndex = sKey.LastIndexOf(Path.DirectorySeparatorChar);
            if( nIndex != -1 )
            {
                sKey = sKey.Substring(0, nIndex);
            }
            
            return sKey;
        }
        
        public void Add(ISelectionItem si)
        {
            ArrayList aList = null;
            
            string sKey = MakeKey(si);

            if(!m_table.ContainsKey(sKey))
            {
                aList = new ArrayList();
                m_table[sKey] = aList;
            }
            else
            {
                aList = (ArrayList)m_table[sKey];
            }

            aList.Add(si);
        }
    }
}
