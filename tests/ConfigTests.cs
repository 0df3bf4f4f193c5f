/*
 * Writes each settings class with Schreibkonfig and reads it back into a fresh instance with
 * Lieskonfig. It also checks that DbConfig can query the config table after DbConnect. The
 * collection attribute runs these tests one after another with the batch tests, which read the
 * same settings files.
 */
using System;
using System.IO;
using directsync4i_config;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The settings files lie in the test's base directory, shared by these tests.</summary>
    [Collection("settings files")]
    public class ConfigTests
    {
        [Fact]
        public void EachClassesSettingsComeBackAsWritten()
        {
            // Covers string, bool, decimal and enum fields. savlog is left at its default, so the
            // read-back can check that it stays false.
            var i2i = new config_i2i { quellip = "10.0.0.5", quelluser = "QUSER", autostart = true, debugmodus = true, neustartstunde = 23.5m, dtaqbis = 7, cachedbType = config_i2i.DBTYPE.DBTYPE_POSTGRES };
            i2i.Schreibkonfig();
            var i2iRead = new config_i2i();
            i2iRead.Lieskonfig();
            Assert.Equal("10.0.0.5", i2iRead.quellip);
            Assert.Equal("QUSER", i2iRead.quelluser);
            Assert.True(i2iRead.autostart && i2iRead.debugmodus && !i2iRead.savlog);
            Assert.Equal(23.5m, i2iRead.neustartstunde);
            // dtaqbis was set from the int 7 and is compared as the decimal 7m.
            Assert.Equal(7m, i2iRead.dtaqbis);
            Assert.Equal(config_i2i.DBTYPE.DBTYPE_POSTGRES, i2iRead.cachedbType);

            // The database settings stay valid for the batch and DbConfig, which read this file too.
            var sync = new config_mitador_sync { DBIP = Db.Host, DBUser = Db.User, DBPassword = Db.Password, Datenbank = Db.Name, ASIP = "as400", DBPort = 5432, Neustartminute = 45, DTAQ1bis = 99.5m, DtaQP9 = true };
            sync.Schreibkonfig();
            var syncRead = new config_mitador_sync();
            syncRead.Lieskonfig();
            Assert.Equal("as400", syncRead.ASIP);
            Assert.Equal((short)5432, syncRead.DBPort);
            Assert.Equal((short)45, syncRead.Neustartminute);
            Assert.Equal(99.5m, syncRead.DTAQ1bis);
            Assert.True(syncRead.DtaQP9);
            Assert.Equal(Db.Host, syncRead.DBIP);
        }

        [Fact]
        public void ReadingWithNoFileKeepsTheValues()
        {
            // Removes the file first, so Lieskonfig has nothing to read and the values set
            // beforehand must survive.
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config_i2i.xml"));
            var i2i = new config_i2i { zielip = "kept", dtaqvon = 3 };
            i2i.Lieskonfig();
            Assert.Equal("kept", i2i.zielip);
            Assert.Equal(3m, i2i.dtaqvon);
        }

        [Fact]
        public void DbConfigReadsTheConfigTableAfterDbConnect()
        {
            string name = "test-" + Guid.NewGuid();
            // A GUID-based name makes this row unique, so it cannot collide with other config
            // rows.
            Db.Query("INSERT INTO " + DbConfig.DB_TABLE_CONFIG + " VALUES (@p0, 'value')", name);

            var config = new DbConfig();
            config.DbConnect();
            // The name is pasted into the SQL text. Being a GUID-based string, it contains no
            // quote.
            var reader = config.ExecuteReader("select configname, configuration from " + DbConfig.DB_TABLE_CONFIG + " where configname = '" + name + "'");
            // The row is advanced through config.DataReader but read through the returned reader,
            // so the test expects both to be the same open reader.
            Assert.True(config.DataReader.Read());
            Assert.Equal("value", reader.GetString(1));
            reader.Close();
            config.DbClose();
            // The row is removed before the DBFehler check, so a failing assertion does not leave
            // it behind.
            Db.Query("DELETE FROM " + DbConfig.DB_TABLE_CONFIG + " WHERE configname = @p0", name);
            Assert.Null(config.DBFehler);
        }
    }
}
