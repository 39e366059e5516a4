/*
 * A singleton iUnit with identifier 10, symbol K and a violet graph colour. The private
 * constructor keeps a single instance, and Units exposes it so that GetUnitByIdentifier(10)
 * returns it.
 */
using System.Drawing;

namespace Binder.ZALRONORProgramEditorTime.Logic
{
    public class TemperetureDelta : iUnit
    {
        private TemperetureDelta() { }

        /// <summary>
        /// Singleton of the unit
        /// </summary>
        static readonly TemperetureDelta _instance = new TemperetureDelta();
        public static TemperetureDelta Instance
        {
            get
            {
                return _instance;
            }

        }

        #region Properties

        public int Identifier
        {
            get { return 10; }
        }

        public string Symbol
        {
            get { return "K"; }
        }

        /// <summary>
        /// This -99999 to 99999 band is the same in every unit shown.
        /// </summary>
        public float MinT
        {
            get { return -99999; }
        }

        public float MaxT
        {
            get { return 99999; }
        }

        public Color Graphcolor
        {
            get { return Color.Violet; }
        }

        #endregion

    }
}
