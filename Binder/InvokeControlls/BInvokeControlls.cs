/*
 * Marshals ListBox and ProgressBar updates onto the control's UI thread. Each public method checks
 * InvokeRequired and, from a worker thread, calls itself again through Control.Invoke with a
 * matching private delegate. The second pass then runs on the UI thread and makes the actual
 * change.
 */
using System.Windows.Forms;

namespace Binder.InvokeControlls
{
	public class BInvokeControlls
	{
		public delegate void MessageEventDelegate(string strMessage);
		public event MessageEventDelegate EventMessage; //in the class declaration
		private void ThrowEventMessage(string strMessage)
		{
			if (EventMessage != null) EventMessage(strMessage);
		}

        #region ListBox
        private delegate void InvokeListBoxItemsAddDelegate(
                ref ListBox lb
            , object Item);
        /// <summary>
        /// Items Item.NoGUIAccess Durch InvokeControll.InvokeItemsAdd ersetzt
        /// </summary>
        /// <param name="Item">Item</param>
        /// <param name="lb">Listbox1, 2, 3...</param>
        public void InvokeListBoxItemsAdd(
                ref ListBox lb
            , object Item)
        {
            if (lb == null || Item == null)
                return;

            #region Begin
            if (lb.InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has run the call, where
                // InvokeRequired is false and the item is added.
                lb.Invoke(new InvokeListBoxItemsAddDelegate
                    (InvokeListBoxItemsAdd)
                    , new object[]{
                            lb
                        ,Item});

                return;
            }
            #endregion Begin

            lb.Items.Add(Item);
            // Setting TopIndex to the last index scrolls the list so the newly added item is
            // visible.
            lb.TopIndex = lb.Items.Count - 1;
        }
        #endregion ListBox

        #region ProgressBar
        private delegate void InvokeProgressBarPerformStepDelegate(
                ref ProgressBar pb);
        /// <summary>
        /// Call ProgressBar.PerformStep() wenn Control von einem GUI-Thread aus zugegriffen wird.
        /// </summary>
        /// <param name="pb">ProgressBar</param>
        public void InvokeProgressBarPerformStep(
                ref ProgressBar pb)
        {
            if (pb.InvokeRequired)
            {
                pb.Invoke(new InvokeProgressBarPerformStepDelegate
                    (InvokeProgressBarPerformStep)
                    , new object[]{
                        pb});
            }
            else
            {
                #region Step
                // The bar advances until it reaches Maximum, and the next call resets it to
                // Minimum. For example, with Minimum 0, Maximum 10 and Step 5, successive calls
                // give 5, 10, 0, 5.
                if (pb.Value < pb.Maximum)
                {
                    pb.PerformStep();
                    return;
                }
                #endregion Step

                pb.Value = pb.Minimum;
            }
        }

        private delegate void InvokeProgressBarSetValueDelegate(
                ProgressBar pb
            , int iValue);
        public void InvokeProgressBarSetValue(
                ProgressBar pb
            , int iValue)
        {
            // The same marshalling pattern applies here. A value outside Minimum..Maximum makes
            // the setter throw ArgumentOutOfRangeException on the UI thread.
            if (pb.InvokeRequired)
            {
                pb.Invoke(new InvokeProgressBarSetValueDelegate
                    (InvokeProgressBarSetValue)
                    , new object[]{
                        pb
                        ,iValue});
            }
            else
                #region Set
                pb.Value = iValue;
                #endregion Set
        }
        #endregion ProgressBar
    }
}
