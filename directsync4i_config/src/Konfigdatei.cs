namespace directsync4i_config
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;

    /// <summary>
    /// Writes and reads the public fields of a settings object as the XML file named after its
    /// class in the program's base directory.
    /// </summary>
    internal static class Konfigdatei
    {
        private static string Dateiname(object konfig)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, konfig.GetType().Name + ".xml");
        }

        public static void Schreiben(object konfig)
        {
            using (var datei = new StreamWriter(Dateiname(konfig)))
            {
                new XmlSerializer(konfig.GetType()).Serialize(datei, konfig);
            }
        }

        /// <summary>
        /// Leaves the values as they are where there is no file.
        /// </summary>
        public static void Lesen(object konfig)
        {
            if (!File.Exists(Dateiname(konfig))) return;
            object gelesen;
            using (var datei = new StreamReader(Dateiname(konfig)))
            {
                gelesen = new XmlSerializer(konfig.GetType()).Deserialize(datei);
            }
            foreach (FieldInfo feld in konfig.GetType().GetFields())
            {
                feld.SetValue(konfig, feld.GetValue(gelesen));
            }
        }
    }
}
