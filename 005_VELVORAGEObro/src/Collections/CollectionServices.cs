/*
 * Defines collections derived from ExtendedPropertyCollection, each exposing a typed read-only
 * indexer over the base list. ExternesProgrammCollection relays the base collection's completed
 * clear, insert and remove hooks as its own events, passing the position and the affected program
 * in EPCollectionEventArgs. RechnungsAusgabeCollection can be filled with a fixed set of output
 * entries through CreateDefaultValue.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using VELVORA.GEObüro.Abrechnungsmodule.Base;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using Enums = VELVORA.GEObüro.Abrechnungsmodule.Base.Enums;

namespace VELVORA.GEObüro.Collections
{
	#region Events
	/// <summary>
	/// Carries the list position and the program affected by an insert or remove on
	/// ExternesProgrammCollection, taken from the base hook's arguments.
	/// </summary>
	public class EPCollectionEventArgs : EventArgs
	{
		private int index;
		private ExternesProgramm programm;
		public ExternesProgramm Programm
		{
			get { return programm; }
		}
		public int Index
		{
			get { return index; }
		}
		public EPCollectionEventArgs(int index, ExternesProgramm programm)
		{
			this.programm = programm;
			this.index = index;
		}
	}
	#endregion

	#region Colletions
	[System.Xml.Serialization.XmlInclude(typeof(ReadonlyExternesProgramm))]
	[TypeConverter(typeof(TypeConverter))]
	public class ExternesProgrammCollection : ExtendedPropertyCollection
	{
		/// <summary>
		/// Hidden from designer serialization, so designer code does not write this indexer; the
		/// cast assumes the base list holds only ExternesProgramm objects.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ExternesProgramm this[int index]
		{
			get { return (ExternesProgramm)base.List[index]; }
		}

		#region Events
		public event ExternProgrammHandler Inserted;
		public event ExternProgrammHandler Removed;
		public event EventHandler Cleared;
		#endregion

		public ExternesProgrammCollection() : base(ml.ml_string(1283, "Externe Programme")) { }

		#region Methoden
		/// <summary>
		/// Each override calls the base hook first and raises its own event only when a handler is
		/// attached, so a collection without subscribers behaves like the base.
		/// </summary>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			if (Cleared != null)
				Cleared(this, EventArgs.Empty);
		}
		protected override void OnInsertComplete(int index, object value)
		{
			base.OnInsertComplete(index, value);
			// The inserted value is cast to ExternesProgramm for the event argument, together with
			// the index the base hook reports.
			if (Inserted != null)
				Inserted(this, new EPCollectionEventArgs(index, (ExternesProgramm)value));
		}
		protected override void OnRemoveComplete(int index, object value)
		{
			base.OnRemoveComplete(index, value);
			if (Removed != null)
				Removed(this, new EPCollectionEventArgs(index, (ExternesProgramm)value));
		}
		[System.Runtime.Serialization.OnDeserialized]
		void CleanExterneProgramme()
		{
		}
		#endregion
	}

	public class RechnungsAusgabeCollection : ExtendedPropertyCollection
	{
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public RechnungsAusgabe this[int index]
		{
			get { return (RechnungsAusgabe)base.List[index]; }
		}

		public RechnungsAusgabeCollection() : base(ml.ml_string(2794, "Rechnungsausgabe")) { }

		/// <summary>
		/// Builds a new collection with five entries in a fixed order: Angebot, Angebot_Runden,
		/// Schlußrechnung, Abschlagsrechnung and Nebenrechnung, each pairing a display name with a
		/// RechnungsArten value. Every call creates new objects, so a caller can change the result
		/// without affecting other defaults.
		/// </summary>
		internal static RechnungsAusgabeCollection CreateDefaultValue()
		{
			RechnungsAusgabeCollection raColl = new RechnungsAusgabeCollection();

			RechnungsAusgabe ra = new RechnungsAusgabe();
			ra.Name = ml.ml_string(4559, "Angebot");
			ra.Rechnungsart = RechnungsArten.Angebot;
			raColl.Add(ra);

			ra = new RechnungsAusgabe();
			// Unlike the other entries, this name is a literal and is not passed through
			// ml.ml_string.
			ra.Name = "Angebot (gerundet)";
			ra.Rechnungsart = RechnungsArten.Angebot_Runden;
			raColl.Add(ra);

			ra = new RechnungsAusgabe();
			ra.Name = ml.ml_string(4560, "Schlussrechnung");
			ra.Rechnungsart = RechnungsArten.Schlußrechnung;
			raColl.Add(ra);

			ra = new RechnungsAusgabe();
			ra.Name = ml.ml_string(4561, "Abschlag");
			ra.Rechnungsart = RechnungsArten.Abschlagsrechnung;
			raColl.Add(ra);

			ra = new RechnungsAusgabe();
			ra.Name = ml.ml_string(4562, "Nebenrechnung");
			ra.Rechnungsart = RechnungsArten.Nebenrechnung;
			raColl.Add(ra);

			return raColl;
		}

	}
	#endregion
}
