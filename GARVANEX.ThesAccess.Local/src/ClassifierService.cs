using System;
using GARVANEX.ThesAccess.Library;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Library.Interfaces;
using GARVANEX.ThesAccess.Local.Properties;

namespace GARVANEX.ThesAccess.Local
{
	///<summary>Public-класс поиска по словарям.</summary>
	public sealed class ClassifierService : ClassifierServiceBase
	{
		public ClassifierService (string configProfileName)
			: base (configProfileName)
		{ }

		#region Переопределённые операции поиска

		/// <summary>Метод формирования списка объектов информации, 
		/// удовлетворяющих заданным в запросе критериям</summary>
		public override IItemReader<IDataItem> LookUpReader (IRequest request, object context)
		{
			// Streaming reads are rejected in this context; callers must use the non-reader lookup
			// operations instead.
			throw new NotSupportedException (
				string.Format (Resource.InvalidCallerContex, "LookUpReader", "класса ClassifierService")
				);
		}

		/// <summary>Метод формирования списка объектов информации, 
		/// удовлетворяющих заданным в запросе критериям</summary>
		public override IItemReader<T> LookUpReader<T, TM> (IRequest request, object context)
		{
			// The generic reader overload is rejected the same way, so no reader path is open in
			// this class.
			throw new NotSupportedException (
				string.Format (Resource.InvalidCallerContex, "LookUpReader<T, TM>", "класса ClassifierService")
				);
		}

		#endregion
	}
}
