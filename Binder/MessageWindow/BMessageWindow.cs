using System;
using System.Windows.Forms;
using System.Reflection;
using Binder.LogFile;
using Binder.Enums;

namespace Binder.MessageWindow
{
    /// <summary>
    /// Wraps MessageBox with the application name as caption and remembers whether the last dialog
    /// ended with OK.
    /// </summary>
    public class BMessageWindow
    {
        public enum enWindowTyp { OK, Warning, Error }
        public enum enWindowButtons { OK, OKCancel }
        private bool blOK = false;
        public bool GetOK { get { return blOK; } }

        public void ShowWindowError(string strText, Exception ex) { ShowWindowError(strText, ex, false); }
        public void ShowWindowError(string strText) { ShowWindowError(strText, null, false); }
        public void ShowWindowError(string strText, bool blLog) { ShowWindowError(strText, null, blLog); }
        public void ShowWindowError(Exception ex) { ShowWindowError(null, ex, false); }
        public void ShowWindowError(Exception ex, bool blLog) { ShowWindowError(null, ex, blLog); }

        private void ShowWindowError(string strDebugText, Exception ex, bool blLog)
        {
            if (strDebugText == null) strDebugText = "";
            string strLocalInfo = null;
            if (ex != null)
            {
                // The blank-line separator is added only when there is both text and an exception.
                // The logged text keeps it.
                if (!string.IsNullOrEmpty(strDebugText))
                    strDebugText += "\r\n\r\n";
                // With no exception strLocalInfo stays null, and concatenating null adds nothing,
                // so only the text is shown.
                strLocalInfo = ex.Message + "\r\n" + ex.Source;
            }
            ShowWindow(strDebugText + strLocalInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
            if (blLog) new BLogFile().LogEvents(strDebugText, ex);
        }

        public string ShowWindowWarningCancelBottom(string strText)
        {
            return ShowWindowLowLevel(strText, enWindowTyp.Warning, enWindowButtons.OKCancel, false);
        }

        public string ShowWindowOKCancelBottom(string strText)
        {
            return ShowWindowLowLevel(strText, enWindowTyp.OK, enWindowButtons.OKCancel, false);
        }

        public string ShowWindowOKBottom(string strText)
        {
            return ShowWindowLowLevel(strText, enWindowTyp.OK, enWindowButtons.OK, false);
        }

        public string ShowWindowOKBottom(string strText, int iWindowTyp, bool blLog2File)
        {
            Enum enWTyp = Binder.Enums.BEnums.Index2Enum(typeof(enWindowTyp), iWindowTyp, enWindowTyp.OK);
            return ShowWindowLowLevel(strText, enWTyp, enWindowButtons.OK, blLog2File);
        }

        public string ShowWindow(string strText, Enum enWindowTypSelected, Enum enWindowButtonSelect, bool blLog2File)
        {
            return ShowWindowLowLevel(strText, enWindowTypSelected, enWindowButtonSelect, blLog2File);
        }

        public string ShowWindow(string strText, int iWindowTyp, Enum enWindowButtonSelect, bool blLog2File)
        {
            Enum enWTyp = Binder.Enums.BEnums.Index2Enum(typeof(enWindowTyp), iWindowTyp, enWindowTyp.OK);
            return ShowWindowLowLevel(strText, enWTyp, enWindowButtonSelect, blLog2File);
        }

        private string ShowWindowLowLevel(string strText, Enum enWindowTypSelect, Enum enWindowButtonSelect, bool blLog2File)
        {
            if (strText == null) strText = "";
            MessageBoxButtons messBut;
            // Enums are compared by their underlying integer, so any enum value 0 or 1 selects OK
            // or OKCancel. Other values fall back to OK.
            switch (Convert.ToInt32(enWindowButtonSelect))
            {
                case ((int)enWindowButtons.OK): { messBut = MessageBoxButtons.OK; break; }
                case ((int)enWindowButtons.OKCancel): { messBut = MessageBoxButtons.OKCancel; break; }
                default: { messBut = MessageBoxButtons.OK; break; }
            }
            // A type value matching no case shows no dialog and leaves blOK unchanged, yet the
            // text is still logged and returned.
            switch (Convert.ToInt32(enWindowTypSelect))
            {
                case (int)enWindowTyp.OK:
                    {
                        ShowWindow(strText, messBut, MessageBoxIcon.Information);
                        break;
                    }
                case (int)enWindowTyp.Warning:
                    {
                        ShowWindow(strText, messBut, MessageBoxIcon.Warning);
                        break;
                    }
                case (int)enWindowTyp.Error:
                    {
                        ShowWindow(strText, messBut, MessageBoxIcon.Error);
                        break;
                    }
            }
            if (blLog2File)
                new BLogFile().LogEvents(strText);
            // The shown text is returned so callers can reuse it.
            return strText;
        }

        public string ShowWindowFileMissing(string strFilePath)
        {
            if (strFilePath == null) strFilePath = string.Empty;
            string strOut = "File not found: " + strFilePath;
            ShowWindow(strOut, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return strOut;
        }

        private void ShowWindow(string strText, MessageBoxButtons mb, MessageBoxIcon ic)
        {
            if (strText == null) strText = "No information availible";
            DialogResult dr = MessageBox.Show(strText, Application.ProductName, mb, ic);
            // blOK is reset on every dialog, so GetOK reports only the last one shown. It is true
            // only when OK was clicked, never for Cancel or closing the box.
            blOK = false;
            if (dr == DialogResult.OK) blOK = true;
        }
    }
}
