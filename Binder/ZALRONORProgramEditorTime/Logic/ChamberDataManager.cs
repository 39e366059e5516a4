using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Binder.ZALRONORProgramEditorTime.DataAccess;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// Argumente für die ChamberInformationReceived-Events
    /// </summary>
    public class InformationReceivedEventArgs : System.EventArgs
    {
        #region properties

        /// <summary>
        /// Kammerdaten
        /// </summary>
        public ChamberData ChamberData { get; set; }

        #endregion
    }

    /// <summary>
    /// Verwaltet den Komfortteil des UDP Empfangs
    /// </summary>
    public class ChamberDataManager
    {
        #region private fields

        private const string messageEnding = "\r\n";                // Broadcast-Endung
        private UDPListener _listener = new UDPListener();          // UDP-Listener
        private readonly string BroadCastMessage = "GetConfigDirect";    // Broadcast-Message
        private readonly Regex MAC = new Regex(@"^(([0-9a-fA-F]{2}-){5}[0-9a-fA-F]{2})$"); //MAC-Match

        #endregion

        #region Construction

        public ChamberDataManager()
        {
            optionsRepository = new OptionsIniRepository();
            _listener.ChamberDetected += HandleChamberDetected;
        }

        #endregion

        #region events

        /// <summary>
        /// wird ausgelöst, wenn eine Kammer auf den Broadcast geantwortet hat
        /// </summary>
        public event EventHandler<InformationReceivedEventArgs> InformationReceived;

        #endregion events

        #region public methodes

        #region Kammersuche

        /// <summary>
        /// regelt die lokalen Kammerdaten
        /// </summary>
        public IEnumerable<iOfflineData> Load()
        {
            List<iOfflineData> loadedChamberData = new List<iOfflineData>();
            try
            {
                foreach (string name in optionsRepository.ListSettingFilesInFolder(LocalPaths.ChambersFolder))
                {
                    if (MAC.IsMatch(name)) //Prüfen ob Kammer-ini eine MAC-Adresse trägt (nur so erhalten sie später ihren Eintrag)
                    {
                        iOfflineData chamberData = new ChamberData();
                        try
                        {
                            foreach (var item in typeof(iOfflineData).GetProperties()) //für jedes Property
                            {
                                if (item.Name == "MACAddress")
                                    item.SetValue(chamberData, name, null); //der Info zu seiner MAC Adresse hinzufügen
                                else
                                    item.SetValue(chamberData, Convert.ChangeType(optionsRepository.ReadSetting(LocalPaths.ChambersFolder, name, chamberData.GetType().Name, item.Name), item.PropertyType), null); //der Aufschlüsselung in den zugehörigen Typ hinzufügen
                            }
                            loadedChamberData.Add(chamberData);
                        }
                        catch { } // unlesbare Kammer-ini: nur diese Kammer auslassen
                    }
                }
                return loadedChamberData;
            }
            catch
            {
                return loadedChamberData;
            }
        }

        /// <summary>
        /// Speichert die Daten aus dem IOfflineData ab
        /// </summary>
        /// <param name="chamberData">Metadaten der Kammer</param>
        public void Save(iOfflineData chamberData)
        {
            if (!optionsRepository.CheckIfSettingsFileExists(LocalPaths.ChambersFolder, chamberData.MACAddress))
            {
                optionsRepository.CreateNewSettingsFile(LocalPaths.ChambersFolder, chamberData.MACAddress);
            }

            foreach (var item in typeof(iOfflineData).GetProperties()) //für jedes Property
            {
                if (item.Name != "MACAddress")
                    optionsRepository.WriteSetting(LocalPaths.ChambersFolder, chamberData.MACAddress, chamberData.GetType().Name, item.Name, item.GetValue(chamberData, null).ToString());
            }
        }


        /// <summary>
        /// eröffnet den UDP Port und sucht nach Kammern
        /// </summary>
        public void StartChamberDetection()
        {
            _listener.Start();
            _listener.Broadcast(BroadCastMessage + messageEnding);
        }

        /// <summary>
        /// sucht erneut nach Kamnern
        /// </summary>
        public void RefreshChamberDetection()
        {
            _listener.Broadcast(BroadCastMessage + messageEnding);
        }

        /// <summary>
        /// End the Server Instance
        /// </summary>
        public void EndChamberDetection()
        {
            _listener.End();
        }

        /// <summary>
        /// wird bei Kammerantwort auf BroadCast ausgelöst
        /// </summary>
        private void HandleChamberDetected(object sender, ChamberDetectedEventArgs e)
        {
            OnInformationReceived(new InformationReceivedEventArgs()
            {
                ChamberData = new ChamberData() //Umwandlung in ChamberData
                {
                    IP = Between(e.ChamberInfo, "IP:", "Port:").Trim(),
                    Port = Between(e.ChamberInfo, "Port:", "MAC:").Trim(),
                    MACAddress = Between(e.ChamberInfo, "MAC:", "Chambertype:").Trim(),
                    Chambertype = Between(e.ChamberInfo, "Chambertype:", "Controllertype:").Trim(),
                    Controllertype = Between(e.ChamberInfo, "Controllertype:", "COMType:").Trim(),
                    Comtype = Between(e.ChamberInfo, "COMType:", "ProgramController:").Trim(),
                    ProgramController = Between(e.ChamberInfo, "ProgramController:", "ProgramController:").Trim()
                }
            });
        }

        /// <summary>
        /// löst ein Event aus
        /// </summary>
        /// <param name="e"></param>
        private void OnInformationReceived(InformationReceivedEventArgs e)
        {
            if (InformationReceived != null)
                foreach (EventHandler<InformationReceivedEventArgs> chamberEntry in InformationReceived.GetInvocationList())
                {
                    chamberEntry(this, e); //für jeden Subscriber
                }
        }

        #endregion

        #endregion
        private IOptionsRepository optionsRepository;
        private string Between(string source, string findfrom, string findto) //funktion kann nur durch hilfe anderer zugegriffen werden(Like HandleChamberDetected) deshalb private
        {
            int indFrom = source.IndexOf(findfrom);
            int indTo = 0;
            if (findfrom != findto)
                indTo = source.IndexOf(findto, indFrom + findfrom.Length);
            else
                indTo = source.Length;

            if (indFrom < 0 || indTo < 0)
                return string.Empty;

            return source.Substring(indFrom + findfrom.Length, indTo - indFrom - findfrom.Length);
        }
    }
}
