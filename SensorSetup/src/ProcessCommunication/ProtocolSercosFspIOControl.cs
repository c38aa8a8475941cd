using System;
using Sensor.Core;
using Sensor.Model;
using System.Drawing;
using System.Windows.Forms;

namespace Sensor.Forms.ProcessCommunication
{
    /// <summary>
    /// GUI für den Modus SERCOS FSP-IO
    /// </summary>
    public partial class ProtocolSercosFspIOControl : ProtocolControl
    {
        /// <summary>
        /// Anzeigename
        /// </summary>
        public override string ProtocolName
        {
            get { return Properties.Resources.ProtocolSercosFspIO; }
        }

        /// <summary>
        /// Kommunikationstyp
        /// </summary>
        public override SensorGlobal.ProtocolTypes ProtocolType
        {
            get { return SensorGlobal.ProtocolTypes.SercosFspIO; }
        }


        /// <summary>
        /// Sensordaten
        /// </summary>
        private SensorGlobal sensor;

        // --------------------------------------------------------------

        /// <summary>
        /// Konstruktor
        /// </summary>
        public ProtocolSercosFspIOControl()
        {
            InitializeComponent();
            // Without a sensor the panel stays disabled, and Commit returns false without writing.
            Enabled = false;
        }

        /// <summary>
        /// Konstruktor
        /// </summary>
        /// <param name="sensor">Sensordaten</param>
        public ProtocolSercosFspIOControl(SensorGlobal sensor)
        {
            InitializeComponent();

            // Sensor speichern
            this.sensor = sensor;

            // Formular aktualisieren
            updateFromData();
        }

        /// <summary>
        /// Inhalt aktualisieren
        /// </summary>
        private void updateFromData()
        {
            // Sensor prüfen
            if (sensor == null)
                return;

            // Module
            ModuleNumericUpDown.Maximum = sensor.SercosMaxMeassurementModules;
            // Maximum must be set before Value, since NumericUpDown throws when Value lies outside
            // Minimum..Maximum. A stored count outside that range, such as 0 below the designer's
            // Minimum of 1, is shown clamped.
            ModuleNumericUpDown.Value = Math.Max(ModuleNumericUpDown.Minimum, Math.Min(ModuleNumericUpDown.Maximum, sensor.SercosMeassurementModules));

            // Koordinatensystem
            ImageRadioButton.Checked = (sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.Image);
            // If the stored system is neither Image nor World, both buttons stay unchecked and
            // Commit then writes World.
            WorldRadioButton.Checked = (sensor.ProcessCommunicationCoordinateSystem == SensorGlobal.CoordinateSystem.World);

        }

        // --------------------------------------------------------------

        /// <summary>
        /// Änderungen im Formular übernehmen
        /// </summary>
        /// <returns>
        /// true, falls ein Neustart des Sensors notwendig ist
        /// </returns>
        public override bool Commit()
        {
            // Sensor prüfen
            if (sensor == null)
                return false;

            // Rückgabewert
            bool Restart = false;

            // Module
            if (sensor.SercosMeassurementModules != (int)ModuleNumericUpDown.Value)
            {
                // Only a changed module count requests a restart; the coordinate system is written
                // without one.
                sensor.SercosMeassurementModules = (int)ModuleNumericUpDown.Value;
                Restart = true;
            }

            // Koordinatensystem
            if (ImageRadioButton.Checked)
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.Image;
            else
                sensor.ProcessCommunicationCoordinateSystem = SensorGlobal.CoordinateSystem.World;

            // Änderungen übernehmen
            sensor.Commit();

            return Restart;
        }

        // --------------------------------------------------------------
    }
}
