/*
 * Keeps one process-wide static list of extension objects, plus static slots for the current
 * listing form, main form and download form that any code can read. InsertIfNotExists goes through
 * Exists, which compares full type names, so it adds at most one instance of each concrete
 * extension type. Calls to Add on Instance directly skip that check.
 */
using System;
using System.Collections.Generic;

namespace AlriFen.Extension
{
    public class AvailableExtentions : List<IExtension>
    {
        /// <summary>
        /// The static constructor creates this eagerly, so Instance holds an empty list before
        /// first use unless a caller replaces it through the setter.
        /// </summary>
        private static AvailableExtentions _Instance;
        /// <summary>
        /// These form slots stay null until the host assigns them. Every user of this class shares
        /// them.
        /// </summary>
        private static IFrmListing _CurrentFrmListing;
        private static IFrmAlriFen _CurrentFrmAlriFen;
        private static IDownloadForm _IDownloadForm;

        static AvailableExtentions()
        {
            _Instance = new AvailableExtentions();
        }

        public static AvailableExtentions Instance
        {
            get { return _Instance; }
            set { _Instance = value; }
        }

        /// <summary>
        /// Scans the list linearly and matches by full type name, not by reference, so two
        /// separately created objects of the same class count as one.
        /// </summary>
        public static bool Exists(Type _type)
        {
            foreach (IExtension extension in Instance)
            {
                if (extension.GetType().FullName == _type.FullName)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Adds the item only when no entry of the same concrete type is present. For example,
        /// registering two instances of one class keeps only the first.
        /// </summary>
        public static void InsertIfNotExists(IExtension item)
        {
            if (!Exists(item.GetType()))
            {
                Instance.Add(item);
            }
        }

        public static IFrmListing CurrentFrmListing
        {
            get { return _CurrentFrmListing; }
            set { _CurrentFrmListing = value; }
        }

        public static IFrmAlriFen CurrentFrmAlriFen
        {
            get { return _CurrentFrmAlriFen; }
            set { _CurrentFrmAlriFen = value; }
        }

        public static IDownloadForm CurrentFrmDownloadList
        {
            get { return _IDownloadForm; }
            set { _IDownloadForm = value; }
        }

        public AvailableExtentions()
        {
        }
    }
}
