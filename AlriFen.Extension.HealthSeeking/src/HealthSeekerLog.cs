/*
 * Holds the log entries this extension records and stores them as one XML document.
 * LogStructCollection.Save writes the whole collection through Serializer.SavePublishers, and Load
 * reads it back through LoadPublishers and appends the entries. Both show any failure in a message
 * box and return false.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
namespace AlriFen.Extension.HealthSeeking 
{
    [Serializable]
    public struct LogStruct
    {

        /// <summary>
        /// EventName and EventDate serialize as XML attributes; the other fields become child
        /// elements.
        /// </summary>
        [XmlAttribute]
        public string EventName;

        [XmlAttribute]
        public DateTime EventDate;
        
        public string EvetDescription;

        public string EventError;

        public string EventObjects;
    }
    [Serializable]
    public class LogStructCollection : System.Collections.ObjectModel.Collection<LogStruct>
    {
        public bool Save(string FileName)
        {
            try
            {
                Serializer.SavePublishers(FileName, this, typeof(LogStructCollection));
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        public bool Load(string FileName)
        {
            try
            {
                LogStructCollection x = (LogStructCollection)Serializer.LoadPublishers(FileName, typeof(LogStructCollection));
                // A missing file makes LoadPublishers return null, which counts as success with
                // nothing added.
                if (x == null) return true;
                // Loaded entries are appended, so entries already in the collection are kept.
                foreach (LogStruct item in x)
                {
                    Add(item);
                }
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
        }
    }

}
