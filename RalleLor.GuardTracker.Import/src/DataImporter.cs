/*
 * Lets the user pick a .mdb file from an older version and loads its data into the given session.
 * The version 3 path first clears the file's read-only flag and upgrades its schema in place with
 * DatabaseConverter_v2_To_v3. Only then does it run the v3 importer. The version 1.22 path imports
 * the file directly. Both return false if the dialog is cancelled, and both show a localized error
 * and return false on any exception.
 */
using System;
using System.IO;
using System.Windows.Forms;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Import
{
	/// <summary>
	/// Класс, который импортирует данные из файлов предыдущих версий
	/// </summary>
	public static class DataImporter
	{
		/// <summary>
		/// Импортирует данные из файла версии 3
		/// </summary>
		/// <returns>Удалось ли импортировать данные</returns>
		public static bool ImportDataFromV3(IElementSession session)
		{
			string fileName = GetFileName(GTLocalizer.GetString(GTStringId.JetV3File));
			if (string.IsNullOrEmpty(fileName))
				return false;

			try
			{
				FileAttributes fileAttributes = File.GetAttributes(fileName);

				// XOR removes only the ReadOnly bit. The converter changes the file's tables, so
				// it needs write access to the file.
				if ( ( fileAttributes & FileAttributes.ReadOnly )  != 0)
					File.SetAttributes(fileName, fileAttributes ^ FileAttributes.ReadOnly);
				
				v3.DatabaseConverter_v2_To_v3 dbConverter = new v3.DatabaseConverter_v2_To_v3();
				dbConverter.ConvertDataBase( fileName );

				RalleLor.GuardTracker.Import.v3.DataImporter.Import(fileName, session);
				return true;
			}
			catch(Exception ex)
			{
				MsgHelper.Error(string.Format(GTLocalizer.GetString(GTStringId.JetV3FormatError),ex.Message));
			}
			return false;
		}

		public static bool ImportDataFromV122(IElementSession session)
		{
			string fileName = GetFileName(GTLocalizer.GetString(GTStringId.JetV122File));
			if (string.IsNullOrEmpty(fileName))
				return false;

			try
			{
				v122.DataImporter.Import(fileName, session);
				return true;
			}
			catch(Exception ex)
			{
				MsgHelper.Error(string.Format(GTLocalizer.GetString(GTStringId.JetV3FormatError), ex.Message));
			}
			return false;
		}
		private static string GetFileName(string fileFilter)
		{
			using(OpenFileDialog fileDialog = new OpenFileDialog())
			{
				fileDialog.Filter = fileFilter;
				fileDialog.DefaultExt = "mdb";
				// A cancelled dialog gives an empty string, which both callers treat as nothing to
				// import.
				return (fileDialog.ShowDialog() == DialogResult.OK ? fileDialog.FileName : string.Empty);
			}
		}
	}
}
