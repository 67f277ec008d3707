using System;

namespace UpsGen2Lib.Upsi_2406_1208.DataObjects.LpcAdcs
{
    /// <summary>
    /// Serializable marks the type for serialization, but the property-changed base class must
    /// support it as well.
    /// </summary>
    [Serializable]
    public class LpcAdc : AbstractNotifyPropertyChanged, ICloneable
    {
        /// <summary>
        /// Hilfsvariable für die Streuung der ADC-Werte auf die Byteizes
        /// Dieser wichtig um z.B. CPU temp mit Basis und erweiterten 8 Bit anzuzeigen
        /// </summary>
        byte RoundRobinRegisterCounter;

        #region Public Properties

        private int cpuTemperature;
        public int CpuTemperature
        {
            get => cpuTemperature;
            set => SetField(ref cpuTemperature, value);
        }

        private int outputCurrent;
        public int OutputCurrent
        {
            get => outputCurrent;
            set => SetField(ref outputCurrent, value);
        }

        private int inputVoltage;
        public int InputVoltage
        {
            get => inputVoltage;
            set => SetField(ref inputVoltage, value);
        }

        private int analogReadVoltage;
        public int AnalogReadVoltage
        {
            get => analogReadVoltage;
            set => SetField(ref analogReadVoltage, value);
        }

        #endregion Public Properties

        /// <summary>
        /// Konstruktor
        /// </summary>
        public LpcAdc()
        {
            // Reset assigns through the properties, so SetField runs already during construction.
            Reset();
        }

        /// <summary>
        /// Sollwerte/ Resetwerte herstellen
        /// </summary>
        public void Reset()
        {
            this.CpuTemperature = 0;
            this.OutputCurrent = 0;
            this.InputVoltage = 0;
            this.AnalogReadVoltage = 0;
        }

        /// <summary>
        /// Gibt den nächsten ADC-Wert zur Datenabfrage zurück
        /// </summary>
        /// <returns></returns>
        public byte GetNextAdcDevice()
        {
            // Counts up first and then wraps, so the sequence is 1, 2, 3, 0, 1 and so on; the
            // first call after construction returns 1, not 0.
            this.RoundRobinRegisterCounter++;
            if (this.RoundRobinRegisterCounter > 3)
                this.RoundRobinRegisterCounter = 0;
            return this.RoundRobinRegisterCounter;
        }

        /// <summary>
        /// Clones this instance.
        /// </summary>
        /// <returns>The cloned class</returns>
        public object Clone() => MemberwiseClone();
    }
}
