using System;
using System.Windows.Forms;
using Binder.ZALRONORProgramEditorTime.Common;

namespace Binder.ZALRONORProgramEditorTime.GUI
{
    public partial class SelectTemperatureUnitPrompt : Form
    {
        /// <summary>
        /// One of TemperatureConverter.Celsius, Fahrenheit, Kelvin
        /// </summary>
        public string ChosenUnit { get; private set; }

        public SelectTemperatureUnitPrompt(string usedUnit)
            : base()
        {
            InitializeComponent();
            this.radioCelsius.Text = TemperatureConverter.Celsius;
            this.radioFahrenheit.Text = TemperatureConverter.Fahrenheit;
            this.radioKelvin.Text = TemperatureConverter.Kelvin;
            this.radioFahrenheit.Checked = usedUnit == TemperatureConverter.Fahrenheit;
            this.radioKelvin.Checked = usedUnit == TemperatureConverter.Kelvin;
            this.radioCelsius.Checked = !this.radioFahrenheit.Checked && !this.radioKelvin.Checked;
            this.ChosenUnit = usedUnit;
            this.buttonAccept.Click += AcceptButtonClicked;
        }

        private void AcceptButtonClicked(object sender, EventArgs e)
        {
            if (this.radioFahrenheit.Checked) { ChosenUnit = TemperatureConverter.Fahrenheit; }
            else if (this.radioKelvin.Checked) { ChosenUnit = TemperatureConverter.Kelvin; }
            else { ChosenUnit = TemperatureConverter.Celsius; }
            DialogResult = DialogResult.OK;
        }
    }
}
