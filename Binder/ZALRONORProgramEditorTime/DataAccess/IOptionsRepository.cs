/*
 * Contract for settings files. In OptionsIniRepository, members taking a folder and a file name
 * add the GetFileEnding extension, while members taking PathIni use that path as given.
 */
using System.Collections.Generic;

namespace Binder.ZALRONORProgramEditorTime.DataAccess
{
	public interface IOptionsRepository
	{
		string GetFileEnding();

		IEnumerable<string> ReadCompleteSection(string PathIni, string section);

		IEnumerable<string> ListAllSectionsOfFile(string folderPath, string fileName);

		string ReadSetting(string folderPath, string fileName, string section, string key);

		/// <summary>
		/// Same read as ReadSetting, but addressed by a complete path with no extension added.
		/// </summary>
		string ReadMB2Setting(string PathIni, string section, string key);

		void WriteSetting(string folderPath, string fileName, string section, string key, string setting);

		IEnumerable<string> ListSettingFilesInFolder(string folderPath);

		bool CheckIfSettingsFileExists(string folderPath, string fileName);

		void CreateNewSettingsFile(string folderPath, string fileName);

		void DeleteSettingsFile(string folderPath, string fileName);

		void DeleteMB2SettingsFile(string PathIni);
	}
}
