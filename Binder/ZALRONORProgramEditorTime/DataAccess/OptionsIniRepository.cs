/*
 * Stores settings in ini files through BIniLowLevel and manages those files with BFileIO. Methods
 * that take a folder and a bare file name build the path by appending .ini, so a caller passing
 * Options gets Options.ini in that folder. ReadCompleteSection and the MB2 methods use a full path
 * unchanged. No state is kept between calls beyond the two helper objects.
 */
using System;
using System.Collections.Generic;
using Binder.FileIO;
using Binder.FileIO.LowLevel;
using Binder.Ini.LowLevel;
using Binder.LogFile;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public class OptionsIniRepository : IOptionsRepository
	{
		#region member

		private const string fileEnding = ".ini";
		private BIniLowLevel configIni = new BIniLowLevel();
		private BFileIO fileIO = new BFileIO();

		#endregion

		#region constructors

		public OptionsIniRepository()
		{

		}

		#endregion

		#region public functions

		public string GetFileEnding()
		{
			return fileEnding;
		}

		/// <summary>
		/// Collects only the values, not the names, of entries whose name starts with AV and whose
		/// value starts with Value. For example, AV1=Value 12 yields "Value 12", while AV1=12 and
		/// X1=Value 12 are both skipped. When no entry matches, the result is an empty list.
		/// </summary>
		public IEnumerable<string> ReadCompleteSection(string PathIni, string section)
		{
			List<string> returnList = new List<string>();
			BIniLowLevel.stIniNameAndValue[] values = this.configIni.GetNamesAndValuesOfSection(PathIni, section);
			foreach (var item in values)
			{
				if ((item.strName.StartsWith("AV")) && (item.strValue.StartsWith("Value")))
				{
					returnList.Add(item.strValue);
				}
			}
			return returnList;
		}

		public IEnumerable<string> ListAllSectionsOfFile(string folderPath, string fileName)
		{
			string filePath = BFileIO.PathCombine(folderPath, fileName + fileEnding);

			return this.configIni.GetSectionNames(filePath, false);
		}

		public string ReadSetting(string folderPath, string fileName, string section, string key)
		{
			string filePath = BFileIO.PathCombine(folderPath, fileName + fileEnding);
			return this.configIni.ReadValue(filePath, section, key);
		}

		public string ReadMB2Setting(string PathIni, string section, string key)
		{
			return this.configIni.ReadValue(PathIni, section, key);
		}

		public void WriteSetting(string folderPath, string fileName, string section, string key, string setting)
		{
			string filePath = BFileIO.PathCombine(folderPath, fileName + fileEnding);
			this.configIni.WriteValue(filePath, section, key, setting);
		}

		public bool CheckIfSettingsFileExists(string folderPath, string fileName)
		{
			string filePath = BFileIO.PathCombine(folderPath, fileName + fileEnding);
			return (new BFileIO().CheckIfFileExists(filePath,true));
		}

		/// <summary>
		/// Returns null rather than an empty list when the folder does not exist. Otherwise it
		/// returns one entry per file found, each path reduced by BFileIO.GetFileName.
		/// </summary>
		public IEnumerable<string> ListSettingFilesInFolder(string folderPath)
		{
			if(!(new BFileIO().CheckIfDirectoryExists(folderPath)))
				return null;

			List<string> returnList = new List<string>();
			string[] fileNames = new BFileIO().GetFilesOfPath(folderPath, string.Empty);

			foreach (var fileNameAndPath in fileNames)
			{
				returnList.Add(BFileIO.GetFileName(fileNameAndPath, string.Empty, true));
			}

			return returnList;
		}

		public void CreateNewSettingsFile(string folderPath, string fileName)
		{
			string filePath = BFileIO.PathCombine(folderPath, fileName + fileEnding);
			// The settings file is created through BFileIO together with its path, at the folder
			// plus name plus .ini location.
			this.fileIO.FileCreateIncludingPath(filePath, true);
		}

		public void DeleteSettingsFile(string folderPath, string fileName)
		{
			this.fileIO.DeleteFile(BFileIO.PathCombine(folderPath,fileName + fileEnding),true);
		}

		public void DeleteMB2SettingsFile(string PathIni)
		{
			this.fileIO.DeleteFile(PathIni, true);
		}

		#endregion
	}
}
