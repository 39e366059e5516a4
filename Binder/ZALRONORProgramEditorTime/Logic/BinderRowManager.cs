using Binder.ZALRONORProgramEditorTime.Common;
using Binder.ZALRONORProgramEditorTime.DataAccess;
using Binder.ZALRONORProgramEditorTime.DTO;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    /// <summary>
    /// Daten eines vom Server geladenen Programms
    /// </summary>
    public class GetProgramCompletedEventArgs : EventArgs
    {
        #region public fields

        /// <summary>
        /// komplettes Programm
        /// </summary>
        public BObservableCollection<BinderRow> LoadedProgram;

        /// <summary>
        /// Name des Programms
        /// </summary>
        public string ProgramName;

        #endregion
    }

    /// <summary>
    /// data-Klasse der Kopierroutine
    /// </summary>
    public class TransferCompletedEventArgs : EventArgs
    {
        /// <summary>
        /// successfull?
        /// </summary>
        public bool isSuccesful;
    }

    /// <summary>
    /// data-Klasse für Fortschrittsanzeige des Transfers
    /// </summary>
    public class TransferProgressedEventArgs : EventArgs
    {
        #region public fields

        /// <summary>
        /// zu übermittelnde Dateien
        /// </summary>
        public int OpenTransactions;

        /// <summary>
        /// bisher übermittelte Dateien
        /// </summary>
        public int FinishedTransactions;

        #endregion
    }

    /// <summary>
    /// Liste der Programme auf der Kammer
    /// </summary>
    public class ProgramListEventArgs : EventArgs
    {
        #region public fields

        /// <summary>
        /// Programmnamen und zugehörige Programmordner
        /// </summary>
        public IEnumerable<KeyValuePair<string, string>> ListOfPrograms;

        #endregion
    }

    /// <summary>
    /// Haupt-Manipulationsklasse für den Transport von MBII.Programmen
    /// </summary>
    public class BinderRowManager
    {
        #region private and protected fields

        /// <summary>
        /// Wird die Funktion des DataAccess schon von jemandem verwendet
        /// </summary>
        private bool _isBusy;

        /// <summary>
        /// Anzahl an Threads die gerade im IO-DataAccess tätig sind
        /// </summary>
        private int _workingThreads;
        private readonly object _workingThreadsLock = new object();

        /// <summary>
        /// _workingThreads auf Busy-Setzen implementierung
        /// </summary>
        private int WorkingThreads { get { return _workingThreads; } set { _workingThreads = value; if (_workingThreads > 0) IsBusy = true; else IsBusy = false; } }

        /// <summary>
        /// Track für TV
        /// </summary>
        private bool[][] blTrackBuffer = null;

        /// <summary>
        /// Mangement von Kammeridentifier bzw. Programmenderung & Umbenennung
        /// </summary>
        private Dictionary<int, string> _transactionType = new Dictionary<int, string>();

        /// <summary>
        /// Wird bei Auftreten eins Kammerzugriffs-Timeouts auf true gesetzt um Bedienung der Seite zu ermöglichen
        /// </summary>
        public bool CancelChamberAccess { get; set; }

        private IChamberAccessRepository iChamberAccess;
        private IProgramRepository programRepository = new BFileIOProgramRepository();
        private Thread _workingThread;
        private Semaphore _semaphore = new Semaphore(1, 1);

        #endregion

        #region Construction

        public BinderRowManager()
        {
            iChamberAccess = new FTPRepository();
        }

        #endregion

        #region events

        /// <summary>
        /// wird ausgelöst, wenn sich der Busy-Zustand ändert
        /// </summary>
        public event EventHandler FTPManagerBusyChanged;

        /// <summary>
        /// wird nach jeder übertragenen Datei ausgelöst
        /// </summary>
        public event EventHandler<TransferProgressedEventArgs> FileTransferProgressed;

        /// <summary>
        /// wird ausgelöst, wenn ein Programm vom Server geladen wurde
        /// </summary>
        public event EventHandler<GetProgramCompletedEventArgs> GetProgramCompleted;
        /// <summary>
        /// wird ausgelöst, wenn ein Programm auf dem Server kopiert wurde
        /// </summary>
        public event EventHandler<TransferCompletedEventArgs> CopyProgramCompleted;
        /// <summary>
        /// wird ausgelöst, wenn ein Programm auf dem Server gelöscht wurde
        /// </summary>
        public event EventHandler<TransferCompletedEventArgs> DeleteProgramCompleted;
        /// <summary>
        /// wird ausgelöst, wenn die Liste der Programme auf dem Server erstellt wurde
        /// </summary>
        public event EventHandler<ProgramListEventArgs> ProgramListCreated;
        /// <summary>
        /// wird ausgelöst, wenn ein Programm an den Server gesendet wurde
        /// </summary>
        public event EventHandler<TransferCompletedEventArgs> SendProgramCompleted;

        #endregion

        #region properties

        /// <summary>
        /// Property für den Zugriff auf _isBusy
        /// </summary>
        public bool IsBusy
        {
            get { return _isBusy; }
            private set
            {
                _isBusy = value;
                OnFTPManagerBusyChanged(EventArgs.Empty);
            }
        }

        #endregion

        #region public methodes

        /// <summary>
        /// Speicher ein Programm am entsprechenden Ordner
        /// </summary>
        /// <param name="database">Binderzeilen</param>
        /// <param name="folderPath">Ordner</param>
        /// <param name="progName">Programmname</param>
        /// <param name="canIDs">CanIDs</param>
        /// <param name="blTrack">Track an welchem Party Line der Kammer das Programm liegt</param>
        public void Save(BObservableCollection<BinderRow> database, string folderPath, string progName, IEnumerable<string> canIDs, bool[][] blTrack)
        {
            programRepository.SaveProgram(folderPath, database, progName, canIDs, blTrack);
        }

        /// <summary>
        /// Lade ein Dorririo Programm in den Computer
        /// </summary>
        /// <param name="folderPath">Ordner</param>
        /// <param name="canIDs">CanIDs</param>
        /// <param name="blTrack">Track an dem das Programm liegt</param>
        /// <returns>BindProg</returns>
        public BObservableCollection<BinderRow> Load(string folderPath, IEnumerable<string> canIDs, out bool[][] blTrack)
        {
            blTrack = null;

            #region nicht ausgelagert da setting von außen irreführend bzw. doppelter weg

            _lastUsedFolderPath = folderPath; // if a new folder is chosen

            #endregion

            BObservableCollection<BinderRow> list = new BObservableCollection<BinderRow>();            

            // for each line of the program
            foreach (var item in programRepository.LoadProgram(folderPath, canIDs, out blTrack))
            {
                list.Add(item);
            }

            // Give back the new created program
            return list;
        }

        /// <summary>
        /// Lösche ein Programm vom Datenträger
        /// </summary>
        /// <param name="folderPath">Ordner</param>
        /// <param name="canIDs">CanIDs</param>
        public void Delete(string folderPath, IEnumerable<string> canIDs)
        {
            programRepository.DeleteProgram(folderPath, canIDs);            
        }

        /// <summary>
        /// Programmnamen der Datei auslesen und wiedergeben
        /// </summary>
        /// <param name="filePath">Dateipfad</param>
        /// <returns>Programmname</returns>
        public string ReadProgramName(string filePath)
        {
            return programRepository.ReadProgramName(filePath);          
        }

        /// <summary>
        /// Schreibe den übergebenen Programmnamen auf den Datenträger
        /// </summary>
        /// <param name="filePath">Dateipfad</param>
        /// <param name="programName">Programmname</param>
        public void WriteProgramName(string filePath, string programName)
        {
            programRepository.WriteProgramName(filePath, programName);         
        }

        /// <summary>
        /// Prüft ob ein Programm am Datenträger existiert
        /// </summary>
        /// <param name="filePath">Dateipfad</param>
        /// <returns>Programmexistenz</returns>
        public bool programExists(string filePath)
        {
            return programRepository.CheckIfFileExists(filePath + @"/ProgName.txt");
        }

        /// <summary>
        /// Liste von Programmen vom FTP-Server abrufen
        /// </summary>
        /// <param name="chamberIP">Kammer-IP-Adresse</param>
        public void GetListOfPrograms(string chamberIP)
        {
            _workingThread = new Thread(() => { GetListOfProgramsWork(chamberIP); });
            _workingThread.Start(); // Ausführen des Codes
        }

        /// <summary>
        /// Die Hauptarbeit dieser Methode besteht ein in dem Ordner, der für die Programme auf dem Kammerserver genutzt wird,
        /// die Ordner auszulesen, in denen Programme hinterlegt sind und den Inhalt der entsprechenden Datei ProgName.txt, der den Programmnamen enthält.
        /// Dies geschieht asynchron und wird ausgeführt sobald eine der Methoden ausgelöst wird
        /// </summary>
        /// <param name="chamberIP">IP-Adresse der Kammer</param>
        private void GetListOfProgramsWork(string chamberIP)
        {
            List<KeyValuePair<string, string>> listPrograms = new List<KeyValuePair<string, string>>();

            //Datei für Programmnamen temporär einlesen, auslesen und aus dem lokalen Ordner löschen
            string openNameFileHere = LocalPaths.GetProgramFolder;

            try
            {
                lock (_workingThreadsLock) WorkingThreads++;
                _semaphore.WaitOne();
                CancelChamberAccess = false;
                int progress = 0; // integer für Status der Datenübertragung

                // Lasse alle Dateien in absoluten Pfad einlesen
                List<string> programFileList = (List<string>)iChamberAccess.GetFolderInformation(chamberIP, FTPPaths.ProgramDirectory);
                int totalProgress = programFileList.Count;

                // Für jede Datei
                foreach (var item in programFileList)
                {
                    // Pfad zu Datei mit aktueller Programm-CanID in Variabel für Bedeutung
                    string programFolderPath = Path.Combine(FTPPaths.ProgramDirectory, item);


                    // Wenn Datei mit absolutem ProgramPath ein Programm enthält
                    if ((iChamberAccess.GetFolderInformation(chamberIP, programFolderPath)).Contains(@"ProgName.txt"))
                    {
                        // Lade Datei mit Programmnamen am lokalen Laufwerkspfad = openNameFileHere
                        iChamberAccess.DownloadFile(chamberIP, @"ProgName.txt", openNameFileHere, programFolderPath);

                        // Füge absolute Programmpfade dem TreeView hinzu
                        listPrograms.Add(new KeyValuePair<string, string>(programRepository.ReadProgramName(openNameFileHere), item));

                        // Lösche "temporäre" Programmnamdatei
                        programRepository.DeleteNameFile(openNameFileHere);
                    }
                    else // Programm unbenannt
                    {
                        // Ordner ohne Programmnamen als leeren Platz eintragen
                        listPrograms.Add(new KeyValuePair<string, string>(EmptySlot, item));
                    }

                    //Aktiviere den ProgressChangedEvent:
                    OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = totalProgress });                    

                    // Soll der Vorgang abgebrochen werden, beende das Programm
                    if (CancelChamberAccess) break;
                }
            }
            catch
            {
                listPrograms = null;
            }
            finally
            {
                //Wenn Liste fertig waren:
                OnProgramListCreated(new ProgramListEventArgs() { ListOfPrograms = listPrograms });
                _semaphore.Release();
                lock (_workingThreadsLock) WorkingThreads--;
            }
        }

        /// <summary>
        /// Lädt ein Programm asynchron vom Kammerserver
        /// </summary>
        /// <param name="chamberIP">IP-Adresse der Kammer</param>
        /// <param name="localPath">Pfad auf dem lokalen Rechner für Kopiervorgang</param>
        /// <param name="remotePath">Pfad auf dem Server für Kopiervorgang</param>
        /// <param name="canIDs">Die gewünschten Dateien die kopiert werden sollen</param>
        /// <param name="blTrack">Track des zuletzt geladenen Programms</param>
        public void GetProgram(string chamberIP, string localPath, string remotePath, IList<string> canIDs, out bool[][] blTrack)
        {
            blTrack = null;

            _workingThread = new Thread(() => { GetProgramWork(chamberIP, localPath, remotePath, canIDs); });
            blTrack = blTrackBuffer;
            _workingThread.Start(); // Ausführen des Codes
        }

        /// <summary>
        /// Lädt die Programmdateien vom Server, liest das Programm ein und löscht die lokalen Dateien wieder
        /// </summary>
        /// <param name="chamberIP">IP-Adresse der Kammer</param>
        /// <param name="localPath">Lokaler Pfad für die heruntergeladenen Dateien</param>
        /// <param name="remotePath">Pfad des Programms auf dem Server</param>
        /// <param name="canIDs">Die zu ladenden Programmslots</param>
        private void GetProgramWork(string chamberIP, string localPath, string remotePath, IList<string> canIDs)
        {
            blTrackBuffer = null;
            lock (_workingThreadsLock) WorkingThreads++;
            bool blSuccess = true;
            try
            {
                int maxProgress, progress;
                _semaphore.WaitOne(); // Falls ein Download gefolgt von einem Upload erfolgt, muss gewartet werden bis Download beendet
                maxProgress = canIDs.Count + 1; // 1 für "ProgName.txt" welches nicht in canIDs ist
                progress = 0;
                // Name des Programms laden
                blSuccess &= iChamberAccess.DownloadFile(chamberIP, @"ProgName.txt", localPath, remotePath) != string.Empty;

                //Aktiviere den ProgressChangedEvent:
                OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });
                

                // Einzelprogramme laden aber nur wenn sie existieren
                List<string> fileInRemote = (List<string>)iChamberAccess.GetFolderInformation(chamberIP, remotePath);
                foreach (var item in canIDs)
                {
                    if (fileInRemote.Contains(item + @".tpg"))
                        blSuccess &= iChamberAccess.DownloadFile(chamberIP, item + @".tpg", localPath, remotePath) != string.Empty;

                    //Aktiviere den ProgressChangedEvent:
                    OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });
                }

            }
            catch
            {
                blSuccess = false;
            }
            finally
            {
                // Starte den Lade-Datei-Binder-Vorgang
                OnGetProgramCompleted(new GetProgramCompletedEventArgs()
                {
                    LoadedProgram = blSuccess ? programRepository.LoadProgram(localPath, canIDs, out blTrackBuffer) : null,
                    ProgramName = blSuccess ? programRepository.ReadProgramName(localPath) : null
                });

                // Lösche geladenes Programm auf dem lokalen Dieks
                programRepository.DeleteProgram(localPath, canIDs);
                _semaphore.Release();
                lock (_workingThreadsLock) WorkingThreads--;
            }
        }

        /// <summary>
        /// Die Methode wird aufgerufen wenn ein Programm am lokalen Dieks gespeichert hat und es auf den Kammerserver übertragen werden soll
        /// </summary>
        /// <param name="chamberIP">Kammer-IP-Adresse</param>
        /// <param name="localPath">Ordner am lokalen Dieks auf dem das Programm liegt</param>
        /// <param name="remotePath">Ordner am Server auf dem das Programm installiert werden soll</param>
        /// <param name="canIDs">CanIDs (Zu Programmierende Slots)</param>
        public void SendProgram(string chamberIP, string localPath, string remotePath, IList<string> canIDs)
        {
            _workingThread = new Thread(() => { SendProgramWork(chamberIP, localPath, remotePath, canIDs); });
            _workingThread.Start(); // Ausführen des Codes
        }

        /// <summary>
        /// Es werden zum Ordner an welchen das Programm gesendet wird die Datei "ProgName.txt" und die entsprechenden Dateien
        /// welche für das Programm benötigt werden über den vorbestehenden lokalen Ordner mit den Programmdateineien hochgeladen.
        /// </summary>
        /// <param name="chamberIP">IP-Adresse der Kammer</param>
        /// <param name="localPath">Pfad für lokalen Datenträger an dem das im Programmwechsel aktuell abgespeicherte Programm ab Aufruf liegt</param>
        /// <param name="remotePath">Pfad auf dem Server, an welchem das aktuelle Programm übertragen werden soll</param>
        /// <param name="canIDs">Zu sendende Programmslots</param>
        private void SendProgramWork(string chamberIP, string localPath, string remotePath, IList<string> canIDs)
        {
            lock (_workingThreadsLock) WorkingThreads++;
            bool blSuccess = true;
            try
            {
                int maxProgress, progress;
                _semaphore.WaitOne();                
                maxProgress = canIDs.Count + 1;
                progress = 0;
                blSuccess &= iChamberAccess.SendFile(chamberIP, @"ProgName.txt", localPath, remotePath);
                //Aktiviere den ProgressChangedEvent:
                OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });
                foreach (var item in canIDs)
                {
                    blSuccess &= iChamberAccess.SendFile(chamberIP, item + @".tpg", localPath, remotePath);

                    //Aktiviere den ProgressChangedEvent:
                    OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });
                }

            }
            finally
            {
                OnSendProgramCompleted(new TransferCompletedEventArgs() { isSuccesful = blSuccess });
                programRepository.DeleteProgram(localPath, canIDs);
                _semaphore.Release();
                lock (_workingThreadsLock) WorkingThreads--;
            }
        }

        /// <summary>
        /// Löscht ein Programm asynchron auf dem Kammerserver
        /// </summary>
        /// <param name="chamberIP">Kammer-IP-Adresse</param>
        /// <param name="remotePath">Pfad des zu löschenden Programms</param>
        /// <param name="canIDs">CanIDs (Zu ändernde Kammerslots)</param>
        public void DeleteProgram(string chamberIP, string remotePath, IList<string> canIDs)
        {
            _workingThread = new Thread(() => { DeleteMB2ProgramWork(chamberIP, remotePath, canIDs); });
            _workingThread.Start(); // Ausführen des Codes
        }

        /// <summary>
        /// Löscht einen Programmordner auf dem FTP-Server
        /// </summary>
        /// <param name="chamberIP">IP-Adresse der Kammer</param>
        /// <param name="remotePath">Pfad den es zu löschen gilt</param>
        /// <param name="canIDs">Die zu löschenden Programmslots</param>
        private void DeleteMB2ProgramWork(string chamberIP, string remotePath, IList<string> canIDs)
        {
            bool blSuccess = true;
            try
            {
                _semaphore.WaitOne();
                lock (_workingThreadsLock) WorkingThreads++;
                int maxProgress, progress;
                maxProgress = canIDs.Count + 1;
                progress = 0;

                // Namen des Programms löschen
                blSuccess &= iChamberAccess.DeleteFile(chamberIP, @"ProgName.txt", remotePath);
                //Aktiviere den ProgressChangedEvent:
                OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });

                // Einzelprogramme löschen
                List<string> fileInRemote = (List<string>)iChamberAccess.GetFolderInformation(chamberIP, remotePath);
                foreach (var item in canIDs)
                {
                    if (fileInRemote.Contains(item + @".tpg"))
                        blSuccess &= iChamberAccess.DeleteFile(chamberIP, item + @".tpg", remotePath);
                    //Aktiviere den ProgressChangedEvent:
                    OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });
                }

            }
            catch
            {
                blSuccess = false;
            }
            finally
            {
                // Benachrichtige Deletevorgang abgeschlossen
                OnDeleteProgramCompleted(new TransferCompletedEventArgs() { isSuccesful = blSuccess });
                _semaphore.Release();
                lock (_workingThreadsLock) WorkingThreads--;
            }
        }

        /// <summary>
        /// Kopiert ein Programm asynchron auf dem Kammerserver
        /// </summary>
        /// <param name="chamberIP"></param>
        /// <param name="remotePathSource"></param>
        /// <param name="remotePathTarget"></param>
        /// <param name="canIDs"></param>
        public void CopyPrograms(string chamberIP, string remotePathSource, string remotePathTarget, IList<string> canIDs)
        {
            _workingThread = new Thread(() => { CopyProgramsWork(chamberIP, remotePathSource, remotePathTarget, canIDs); });
            _workingThread.Start(); // Ausführen des Codes
        }

        /// <summary>
        /// Kopiert ein Programm
        /// </summary>
        /// <param name="chamberIP">IP-Adresse der Kammer</param>
        /// <param name="remotePathSource">Der Ordner der aktuell auf der Kammer liegt (Server)</param>
        /// <param name="remotePathTarget">Der Ordner in den kopiert werden soll</param>
        /// <param name="canIDs">Programme die in den Ordner kopiert werden sollen</param>
        private void CopyProgramsWork(string chamberIP, string remotePathSource, string remotePathTarget, IList<string> canIDs)
        {
            bool blSuccess = true;
            try
            {
                _semaphore.WaitOne();
                lock (_workingThreadsLock) WorkingThreads++;
                int maxProgress, progress;
                maxProgress = canIDs.Count + 1;
                progress = 0;

                blSuccess &= iChamberAccess.CopyFile(chamberIP, @"ProgName.txt", remotePathSource, remotePathTarget);
                //Aktiviere den ProgressChangedEvent:
                OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });

                // Einzelprogramme Kopieren aber nur wenn sie existieren
                List<string> fileInRemote = (List<string>)iChamberAccess.GetFolderInformation(chamberIP, remotePathSource);
                foreach (var item in canIDs)
                {
                    if (fileInRemote.Contains(item + @".tpg"))
                        blSuccess &= iChamberAccess.CopyFile(chamberIP, item + @".tpg", remotePathSource, remotePathTarget);

                    //Aktiviere den ProgressChangedEvent:
                    OnFileTransferProgressed(new TransferProgressedEventArgs() { FinishedTransactions = ++progress, OpenTransactions = maxProgress });

                }

            }
            catch
            {
                blSuccess = false;
            }
            finally
            {
                // Benachrichtige Kopiervorgang abgeschlossen
                OnCopyProgramCompleted(new TransferCompletedEventArgs() { isSuccesful = blSuccess });

                _semaphore.Release();
                lock (_workingThreadsLock) WorkingThreads--;
            }
        }
        #region Raising Events

        #region IO-TransportEvents
        /// <summary>
        /// Raises the <see cref="GetProgramCompleted" /> event.
        /// </summary>
        /// <param name="e">The <see cref="GetProgramCompletedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnGetProgramCompleted(GetProgramCompletedEventArgs e)
        {
            if (GetProgramCompleted != null)
                GetProgramCompleted(this, e);
        }

        /// <summary>
        /// Raises the <see cref="SendProgramCompleted" /> event.
        /// </summary>
        /// <param name="e">The <see cref="TransferCompletedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnSendProgramCompleted(TransferCompletedEventArgs e)
        {
            if (SendProgramCompleted != null)
                SendProgramCompleted(this, e);
        }

        /// <summary>
        /// Raises the <see cref="DeleteProgramCompleted" /> event.
        /// </summary>
        /// <param name="e">The <see cref="TransferCompletedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnDeleteProgramCompleted(TransferCompletedEventArgs e)
        {
            if (DeleteProgramCompleted != null)
                DeleteProgramCompleted(this, e);
        }

        /// <summary>
        /// Raises the <see cref="CopyProgramCompleted" /> event.
        /// </summary>
        /// <param name="e">The <see cref="TransferCompletedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnCopyProgramCompleted(TransferCompletedEventArgs e)
        {
            if (CopyProgramCompleted != null)
                CopyProgramCompleted(this, e);
        }

        #endregion IO-TransportEvents
        /// <summary>
        /// Raises the <see cref="FileTransferProgressed"/> event.
        /// </summary>
        /// <param name="e">The <see cref="TransferProgressedEventArgs" /> instance containing the event data.</param>
        protected virtual void OnFileTransferProgressed(TransferProgressedEventArgs e)
        {
            if (FileTransferProgressed != null)
                FileTransferProgressed(this, e);
        }

        /// <summary>
        /// Raises the <see cref="ProgramListCreated" /> event.
        /// </summary>
        /// <param name="e">The <see cref="ProgramListEventArgs" /> instance containing the event data.</param>
        protected virtual void OnProgramListCreated(ProgramListEventArgs e)
        {
            if (ProgramListCreated != null)
                ProgramListCreated(this, e);
        }

        /// <summary>
        /// Raises the <see cref="FTPManagerBusyChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        protected virtual void OnFTPManagerBusyChanged(EventArgs e)
        {
            if (FTPManagerBusyChanged != null)
                FTPManagerBusyChanged(this, e);
        }

        #endregion

        #endregion


        /// <summary>
        /// Bezeichnung für einen Programmplatz ohne Programmnamen
        /// </summary>
        public readonly string EmptySlot = "Empty";

        #region others

        /// <summary>
        /// Der zuletzt vom IOTransport benutzte Dateipfad
        /// </summary>
        private string _lastUsedFolderPath = string.Empty;

        #endregion
    }
}
