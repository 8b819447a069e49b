using System;

namespace Rational.Test.Ft.Cm
{
	/// <summary>
	/// A source-control operation on a whole datastore.
	/// </summary>
	public class CMDatastoreTransaction : CMBaseTransaction
	{
		private readonly string datastore;

		public CMDatastoreTransaction(string sDatastoreLocation, string sProjectLocation)
		{
			datastore = sDatastoreLocation;
			files.Add(sDatastoreLocation);
		}

		public CMDatastoreTransaction(string sDatastoreLocation, string sProjectLocation, Rational.Test.Ft.Services.IActionMonitor feedback) : this(sDatastoreLocation, sProjectLocation) { }
		protected override bool Recursive { get { return true; } }

		/// <summary>
		/// The files and folders below the datastore, the stand-in's own files left out.
		/// </summary>
		public Rational.Test.Ft.Cm.FileLinkedList List()
		{
			FileLinkedList list = new FileLinkedList();
			foreach (string path in ClearCase.Below(datastore))
				list.Add(new DiskObj(path));
			return list;
		}

		/// <summary>
		/// The stand-in keeps no element types, so there are none to register.
		/// </summary>
		public void RegisterTypes() { }
	}
}
