/*
 * Holds a second, separate settings set as public fields and loads and saves it through
 * Konfigdatei in the same pattern as config_i2i. Lieskonfig and Schreibkonfig each pass this
 * instance, so a caller loads, edits fields on the same object, then saves.
 */
namespace directsync4i_config
{
    using System;

    public class config_mitador_sync
    {
        // Methods
        public config_mitador_sync()
        {
        }

        public void Lieskonfig()
        {
            Konfigdatei.Lesen(this);
        }

        public void Schreibkonfig()
        {
            Konfigdatei.Schreiben(this);
        }

        // Fields
        public string Datenbank;
        public string DBIP;
        public string DBUser;
        public string DBPassword;
        public string DBenhanced;
        public string Sprache;
        public string ASIP;
        public string ASUser;
        public string ASPassword;
        public string DTAQ1;
        public string DTAQ1Lib;
        public string DTAQ2;
        public string DTAQ2Lib;
        /// <summary>
        /// The hour, minute and port fields are short, so anything from -32768 to 32767 is accepted
        /// and this class adds no narrower limit.
        /// </summary>
        public short Neustartstunde;
        public short Neustartminute;
        public short DBPort;
        public bool Autostart;
        public bool SavLog;
        public bool DebugModus;
        public decimal DTAQ1von;
        public decimal DTAQ1bis;
        public bool DtaQB1;
        public bool DtaQB2;
        public bool DtaQT1;
        public bool DtaQT2;
        public bool DtaQP1;
        public bool DtaQP2;
        public bool DtaQP3;
        public bool DtaQP4;
        public bool DtaQP5;
        public bool DtaQP6;
        public bool DtaQP7;
        public bool DtaQP8;
        public bool DtaQP9;
        private string Version;

        /// <summary>
        /// Matches the public fields one for one in type (3 shorts, 13 strings, 2 decimals and 16
        /// bools), and the private Version has no counterpart here.
        /// </summary>
        private struct MitadorSyncSnapshot
        {
            public short RestartHour;
            public short RestartMinute;
            public short DbPort;
            public string DatabaseName;
            public string DatabaseIp;
            public string DatabaseUser;
            public string DatabasePassword;
            public string DatabaseEnhanced;
            public string Language;
            public string AsIp;
            public string AsUser;
            public string AsPassword;
            public string DtaqOneName;
            public string DtaqOneLib;
            public string DtaqTwoName;
            public string DtaqTwoLib;
            public decimal DtaqOneFrom;
            public decimal DtaqOneTo;
            public bool Autostart2;
            public bool SaveLog;
            public bool DebugMode;
            public bool DtaqB1;
            public bool DtaqB2;
            public bool DtaqT1;
            public bool DtaqT2;
            public bool DtaqP1;
            public bool DtaqP2;
            public bool DtaqP3;
            public bool DtaqP4;
            public bool DtaqP5;
            public bool DtaqP6;
            public bool DtaqP7;
            public bool DtaqP8;
            public bool DtaqP9;
        }
    }
}
