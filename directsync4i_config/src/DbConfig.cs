namespace directsync4i_config
{
    using directsync4i_db;

    /// <summary>
    /// The database that config_mitador_sync names, holding the config table.
    /// </summary>
    public class DbConfig : PostGresDB
    {
        public const string DB_TABLE_CONFIG = "config";

        public void DbConnect()
        {
            var konfig = new config_mitador_sync();
            konfig.Lieskonfig();
            Open(konfig.DBIP, konfig.DBUser, konfig.DBPassword, konfig.Datenbank);
        }

        public void DbClose()
        {
            Close();
        }
    }
}
