using System;
using System.Linq;
using System.Windows.Forms;

namespace Binder.DORRIRIO.ProgIO.OpenForm
{
	public class BMB2ProgIOOpenForm
	{
		///// <summary>
		///// The st m B2 prog information local
		///// </summary>
		private BMB2ProgIO.stMB2Prog stMB2ProgInfoLocal;
		/// <summary>
		/// Gets the get st m B2 prog information.
		/// </summary>
		/// <value>The get st m B2 prog information.</value>
		public BMB2ProgIO.stMB2Prog GetstMB2ProgInfo { get { return (stMB2ProgInfoLocal); } }
		/// <summary>
		/// Sets the set st m B2 prog information.
		/// </summary>
		/// <value>The set st m B2 prog information.</value>
		public BMB2ProgIO.stMB2Prog SetstMB2ProgInfo { set { stMB2ProgInfoLocal = default(BMB2ProgIO.stMB2Prog); stMB2ProgInfoLocal = value; } }

		///// <summary>
		///// The bl error
		///// </summary>
		private bool blError = false;
		/// <summary>
		/// Gets the get bl error.
		/// </summary>
		/// <value>The get bl error.</value>
		public bool GetblError { get { return (blError); } }

        /////// <summary>
        /////// This will read out a complete MB2Program through the ModBus info form
        /////// and return it in stMB2ProgInfo
        /////// </summary>
        /////// <param name="stMB2Device"></param>
        /////// <param name="i32ProgNumber"></param>
        /////// <returns>False on Success</returns>
        public bool ProgGetOpenForm(Binder.DORRIRIO.BMB2.stDORRIRIO stMB2Device, Int32 i32ProgNumber, out BMB2ProgIO.stMB2Prog stMB2ProgInfo)
        {
            stMB2ProgInfo = default(BMB2ProgIO.stMB2Prog);
            Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm frmMB2Info = new Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm();
            frmMB2Info.SetstMB2Device = stMB2Device;
            frmMB2Info.SetProgNo = i32ProgNumber;
            frmMB2Info.SetFunction = Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm.enMB2Function.GetProg;
            frmMB2Info.ShowDialog();
            if (frmMB2Info.GetOK)
                stMB2ProgInfo = frmMB2Info.GetstMB2ProgInfo;
            else
                stMB2ProgInfo.blError = true;
            frmMB2Info.Dispose();
            return (stMB2ProgInfo.blError);
        }

        /////// <summary>
        /////// This will delete a MB2Program from the Microbrain eeprom
        /////// </summary>
        /////// <param name="stMB2Device"></param>
        /////// <param name="i32ProgNumber"></param>
        /////// <returns>False on Success</returns>
        public bool ProgDeleteOpenForm(Binder.DORRIRIO.BMB2.stDORRIRIO stMB2Device, Int32 i32ProgNumber)
        {
            Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm frmMB2Info = new Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm();
            frmMB2Info.SetstMB2Device = stMB2Device;
            frmMB2Info.SetProgNo = i32ProgNumber;
            frmMB2Info.SetFunction = Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm.enMB2Function.DeleteProg;
            frmMB2Info.ShowDialog();
            frmMB2Info.Dispose();
            if (!frmMB2Info.GetOK) return true;
            return (false);
        }

        /////// <summary>
        /////// This will Send a MB2Program to a Microbrain Generic Micro-Controller
        /////// </summary>
        /////// <param name="stMB2Device"></param>
        /////// <param name="i32ProgNumber"></param>
        /////// <param name="stMB2ProgToSend"></param>
        /////// <returns>false on success</returns>
        public bool ProgSendOpenForm(Binder.DORRIRIO.BMB2.stDORRIRIO stMB2Device, Int32 i32ProgNumber, BMB2ProgIO.stMB2Prog stMB2ProgToSend)
        {
            Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm frmMB2Info = new Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm();
            frmMB2Info.SetstMB2Device = stMB2Device;
            frmMB2Info.SetstMB2ProgInfo = stMB2ProgToSend;
            frmMB2Info.SetProgNo = i32ProgNumber;
            frmMB2Info.SetFunction = Binder.fDORRIRIO.ModBusInfoForm.BfMB2ModBusInfoForm.enMB2Function.SendProg;
            frmMB2Info.ShowDialog();
            frmMB2Info.Dispose();
            if (!frmMB2Info.GetOK) return true;
            return (false);
        }
	}
}
