/*
 * Holds one settings set as plain public fields and hands all loading and saving to Konfigdatei. A
 * caller creates the object, calls Lieskonfig so Konfigdatei.Lesen works on this instance, reads
 * or edits fields, then calls Schreibkonfig to pass the same instance to Konfigdatei.Schreiben.
 * Nothing here validates or guards the fields, so anyone holding the reference shares and can
 * change them.
 */
namespace directsync4i_config
{
    public class config_i2i
    {
        // Methods
        public config_i2i()
        {
        }

        /// <summary>
        /// Passes this reference rather than returning data, so whatever Konfigdatei.Lesen changes
        /// on the fields is what the caller sees afterwards.
        /// </summary>
        public void Lieskonfig()
        {
            Konfigdatei.Lesen(this);
        }

        public void Schreibkonfig()
        {
            Konfigdatei.Schreiben(this);
        }

        // Fields
        public DBTYPE cachedbType;
        private string internalSetting1;
        private string internalSetting2;
        public string quellip;
        public string quelluser;
        public string quellpassw;
        public string zielip;
        public string zieluser;
        public string zielpassw;
        public string db2server;
        public string db2user;
        public string db2passw;
        public string sprache;
        public bool autostart;
        public bool savlog;
        public bool debugmodus;
        /// <summary>
        /// Hour, minute and day values are decimals that this class never range-checks, so 25 or
        /// 2.5 stays as assigned.
        /// </summary>
        public decimal dtaqvon;
        public decimal dtaqbis;
        public decimal neustartstunde;
        public decimal neustartminute;
        public bool dtaqb1;
        public bool dtaqb2;
        public bool dtaqt1;
        public bool dtaqt2;
        public bool dtaqp1;
        public bool dtaqp2;
        public bool dtaqp3;
        public bool dtaqp4;
        public bool dtaqp5;
        public bool dtaqp6;
        public bool dtaqp7;
        public bool dtaqp8;
        public bool dtaqp9;
        public bool dtaqctl;
        public bool opensystem;
        public decimal loeschenstunde;
        public decimal loeschenminute;
        public decimal anzahltagebenutzunganzeige;
        public string DbDataDrive;

        /// <summary>
        /// Member order matters: DBTYPE_DB2 is 0 and is the value an unassigned cachedbType holds.
        /// </summary>
        public enum DBTYPE
        {
            DBTYPE_DB2,
            DBTYPE_POSTGRES
        }

        /// <summary>
        /// Matches the public fields one for one in type (7 decimals, 11 strings, 18 bools and one
        /// DBTYPE) and leaves out the two private strings.
        /// </summary>
        private struct I2iSettingsSnapshot
        {
            public decimal DtaqFrom;
            public decimal DtaqTo;
            public decimal RestartHour;
            public decimal RestartMinute;
            public decimal DeleteHour;
            public decimal DeleteMinute;
            public decimal UsageDisplayDays;
            public string SourceIp;
            public string SourceUser;
            public string SourcePassword;
            public string TargetIp;
            public string TargetUser;
            public string TargetPassword;
            public string Db2Server;
            public string Db2User;
            public string Db2Password;
            public string Language;
            public string DataDrivePath;
            public bool Autostart;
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
            public bool DtaqCtl;
            public bool OpenSystem;
            public DBTYPE CacheDbType;
        }
    }
}
