/*
 * Reads and writes the application's configuration object as XML in one fixed file under the
 * machine-wide common application data folder. The constructor sets the folder and file path that
 * both load and save use. Loading returns a new object with Version 1 when the file is absent, and
 * otherwise deserializes the file with DTDs prohibited. Saving creates the folder, writes a side
 * file and swaps it in, reporting failure through a bool and an error message instead of throwing.
 */
using System;
using System.IO;
using System.Xml;

using Toolmaker.Common.Contracts;
using Toolmaker.Common.Entities.Configuration;
using System.Xml.Serialization;

namespace Toolmaker.Common.XmlRepositories
{
    public class CommonXmlRepository : ICommonRepository, IDisposable
    {
        //##################################################
        // Member Variables  ***************************************************
        //##################################################

        private const string strConfigNamespace = "ToolmakerConfiguration";
        private string strConfigPath;
        private string strConfigFilename;

        //##################################################
        // Constructors  *******************************************************
        //##################################################
        #region Constructors

        public CommonXmlRepository()
        {
            // This folder is shared by every user account, so all users of the machine read and
            // write the same configuration file.
            strConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "Toolmaker");
            strConfigFilename = Path.Combine(strConfigPath, "ToolmakerConfig.xml");
        }

        #endregion


        //##################################################
        // Methods  ************************************************************
        //##################################################

        public Entities.Configuration.ToolmakerConfiguration LoadConfiguration()
        {
            // A missing file is not an error: the caller gets Version 1 with every other property
            // at its default, and nothing is written until SaveConfiguration runs.
            if (!File.Exists(strConfigFilename))
            {
                ToolmakerConfiguration configDefault = new ToolmakerConfiguration() { Version = 1 };
                return configDefault;
            }

            ToolmakerConfiguration config;

            System.Xml.Serialization.XmlSerializer xmlConfigFile = new XmlSerializer(typeof(Toolmaker.Common.Entities.Configuration.ToolmakerConfiguration), strConfigNamespace);

            // Prohibit makes the reader throw on any DOCTYPE, and the null resolver keeps it from
            // fetching external resources.
            XmlReaderSettings readerSettings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };

            // FileShare.None makes other opens of the file fail while it is being read. Errors
            // from opening or deserializing are not caught here and reach the caller.
            using (FileStream fs = new FileStream(strConfigFilename, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                using (XmlReader reader = XmlReader.Create(fs, readerSettings))
                {
                    config = (ToolmakerConfiguration)xmlConfigFile.Deserialize(reader);
                }
                fs.Close();
            }

            return config;
        }


        /// <summary>
        /// On false, errorMessage holds the exception's message; on success it is left as the
        /// caller passed it.
        /// </summary>
        public bool SaveConfiguration(Toolmaker.Common.Entities.Configuration.ToolmakerConfiguration configuration, ref string errorMessage)
        {
            System.Xml.Serialization.XmlSerializer xmlConfigFile = new XmlSerializer(typeof(Toolmaker.Common.Entities.Configuration.ToolmakerConfiguration), strConfigNamespace);

            try
            {
                // This does nothing if the folder already exists, so the first save on a machine
                // creates it.
                Directory.CreateDirectory(strConfigPath);

                // The new settings are written to a file of their own first, so a failed write
                // leaves the old file as it is.
                string strNewFilename = strConfigFilename + ".new";
                // FileMode.Create truncates any ".new" file left behind by an earlier save that
                // failed.
                using (FileStream fs = new FileStream(strNewFilename, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
                {
                    xmlConfigFile.Serialize(fs, configuration);
                    fs.Close();
                }

                // Only then is the old file deleted and replaced; a failure here fills
                // errorMessage like any other.
                if (File.Exists(strConfigFilename))
                {
                    // The delete comes first because this overload of File.Move throws when the
                    // destination already exists.
                    File.Delete(strConfigFilename);
                }
                File.Move(strNewFilename, strConfigFilename);

                return true;
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }

        }
        //##################################################
        // Destructors  ********************************************************
        //##################################################
        #region Disposable
        private bool disposedValue = false;

        /// <summary>
        /// The class holds no resources, so disposing only sets the flag, and later calls do
        /// nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                }

                disposedValue = true;
            }
        }

        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Do not change this code. Put cleanup code in Dispose(bool disposing) above.
            Dispose(true);
        }
        #endregion
    }
}
