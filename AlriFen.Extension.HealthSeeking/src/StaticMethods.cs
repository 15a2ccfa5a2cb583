/*
 * Writes lists of objects to files and reads them back, as binary or as XML. Save and Load pick a
 * format from SERIALIZATION_TYPE. The binary pair stores items back to back in one stream. The XML
 * pair writes one XML document per item and splits the file back into documents on reading.
 * SavePublishers and LoadPublishers instead write and read a single object as one XML document,
 * the path LogStructCollection uses.
 */
using System;
using System.Web.Services;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using AlriFen.Events;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;

namespace AlriFen.Extension.HealthSeeking
{
    public enum SERIALIZATION_TYPE
    {
        BINARY,
        XML
    }
    public class Serializer
    {
        /// <summary>
        /// An unknown type value writes nothing.
        /// </summary>
        public static void Save(ArrayList _a_TRet, string fileName, SERIALIZATION_TYPE _type, System.Type _objectType)
        {
            switch (_type)
            {
                case SERIALIZATION_TYPE.BINARY:
                    SaveBinary(_a_TRet, fileName);
                    break;
                case SERIALIZATION_TYPE.XML:
                    SaveXML(_a_TRet, fileName, _objectType);
                    break;
                default:
                    break;
            }
        }
        /// <summary>
        /// FileMode.Create truncates any existing file. Any exception while writing is swallowed
        /// and the finally block closes the stream, so items written before the failure stay in the
        /// file.
        /// </summary>
        private static void SaveBinary(ArrayList _a_TRet, string fileName)
        {
            Stream stream = null;
            try
            {
                IFormatter formatter = new BinaryFormatter();
                stream = new FileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.None);
                for (int i = 0; i < _a_TRet.Count; i++)
                {
                    formatter.Serialize(stream, _a_TRet[i]);                    
                }
            }
            catch
            {  }            
            finally
            {
                if (stream != null) stream.Close();
            }
        }
        private static void SaveXML(ArrayList _a_TRet, string fileName, System.Type _type)
        {
            XmlSerializer _XmlSerializer = new XmlSerializer(_type);
             

            // StreamWriter overwrites an existing file rather than appending.
            using (TextWriter _T = new StreamWriter(fileName))
            {
                for (int i = 0; i < _a_TRet.Count; i++)
                {
                    _XmlSerializer.Serialize(_T, _a_TRet[i]);                                        
                }
            }
        }
        /// <summary>
        /// Reads until the stream position reaches its length, one Deserialize per item, matching
        /// SaveBinary's back-to-back layout; a missing file gives an empty list.
        /// </summary>
        private static ArrayList LoadBinary(string FileName)
        {
            ArrayList _retVal = new ArrayList();
            if (File.Exists(FileName))
            {
                Stream stream = null;
                IFormatter formatter = new BinaryFormatter();
                using (stream = new FileStream(FileName, FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    while (stream.Position < stream.Length)
                    {
                        _retVal.Add(formatter.Deserialize(stream));
                    }
                }
            }
            return _retVal;
        }
        /// <summary>
        /// A missing file gives an empty list. For a file holding two items, the split yields two
        /// fragments, and each is parsed as its own document after the removed prefix is put back.
        /// </summary>
        private static ArrayList LoadXML(string FileName, System.Type _type)
        {
            ArrayList _retVal = new ArrayList();
            if (File.Exists(FileName))
            {
                XmlSerializer _XmlSerializer = new XmlSerializer(_type);                
                using (TextReader _T = new StreamReader(FileName))
                {
                    // SaveXML writes one document an item, each behind its own XML declaration.
                    foreach (string _Item in _T.ReadToEnd().Split(new string[] { "<?xml" }, StringSplitOptions.RemoveEmptyEntries))
                        _retVal.Add(_XmlSerializer.Deserialize(new StringReader("<?xml" + _Item)));
                }
            }
            return _retVal;
        }

        /// <summary>
        /// An unknown type value returns an empty list rather than null.
        /// </summary>
        public static ArrayList Load(string fileName, SERIALIZATION_TYPE _type, System.Type _objectType)
        {
            switch (_type)
            {
                case SERIALIZATION_TYPE.BINARY:
                    return Serializer.LoadBinary(fileName);                    
                case SERIALIZATION_TYPE.XML:
                    return Serializer.LoadXML(fileName, _objectType);
                default:
                    return new ArrayList();
            }
         }

        /// <summary>
        /// Writes mylist as a single document, replacing any existing file; LoadPublishers reads it
        /// back with the same type.
        /// </summary>
        public static void SavePublishers(string FileName,object mylist, Type t)
        {
            XmlSerializer xs=new XmlSerializer(t);
            using (TextWriter _T = new StreamWriter(FileName))
            {
                xs.Serialize(_T, mylist);
            }
        }
        /// <summary>
        /// Returns null when the file is missing, which LogStructCollection.Load treats as nothing
        /// to load.
        /// </summary>
        public static object LoadPublishers(string FileName, Type t)
        {
            if (File.Exists(FileName))
            {
                XmlSerializer _XmlSerializer = new XmlSerializer(t);
                using (TextReader _T = new StreamReader(FileName))
                {
                    
                    return _XmlSerializer.Deserialize(_T);
                    
                }
            }
            else {
                return null;
            }
        }

    }
}
