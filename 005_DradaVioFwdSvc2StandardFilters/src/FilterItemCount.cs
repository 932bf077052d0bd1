/*
 * Passes a creation notification only when the folder it concerns holds at least a configured
 * number of items, and drops every other notification. An <itemCount> element sets whether files,
 * folders or both are counted and whether subfolders are searched. It also sets whether counting
 * starts in the entry's containing folder or in the created item itself. Process rebuilds the list
 * from the entries that Match accepts. The counting helpers walk the file system on every call,
 * and I/O exceptions are not caught here.
 */
using System;
using DradaVio.FwdSvc2.CommonRuntime.Filter;
using DradaVio.FwdSvc2.CommonRuntime.Notification;
using DradaVio.FwdSvc2.CommonRuntime.Generic;
using DradaVio.FwdSvc2.CommonRuntime.Util;
using DradaVio.FwdSvc2.Config.Xml;
using System.ComponentModel;
using System.IO;
using DradaVio.FwdSvc2.CommonRuntime.Log;
using Action = DradaVio.FwdSvc2.CommonRuntime.Notification.Action;

namespace DradaVio.FwdSvc2.StandardFilters
{
	[Editor("DradaVio.FwdSvc2.StandardEditors.Filters.FilterItemCountEditor, StandardEditors", "System.Drawing.Design.UITypeEditor")]
	[FilterAttribute("FilterItemCount_DisplayName", "FilterItemCount_Description", BaseName = "DradaVio.FwdSvc2.StandardFilters.Properties.Resources")]
	[TypeConverter(typeof(FilterItemCountTypeConverter))]
	sealed class FilterItemCount : IFilter, IDisposable
	{
		readonly long _count;	// count of changes from which new events are passed
        readonly bool _includeFiles;
        readonly bool _includeFolders;
        readonly bool _recursive;
        readonly bool _fromRoot;

		#region Ctor
		public FilterItemCount()
		{
		}

		public FilterItemCount(System.Xml.XmlElement configElement)
		{
			if (configElement == null)
				throw new ArgumentException("<itemCount> element is invalid");

			using (System.Xml.XmlNodeReader xnr = new System.Xml.XmlNodeReader(configElement))
			{
				XmlSerializer<itemCount> xs = new XmlSerializer<itemCount>();
				itemCount count = xs.Deserialize(xnr);
				if (count != null)
				{
					_count = count.count;
                    _includeFiles = count.includeFiles;
                    _includeFolders = count.includeFolder;
                    _recursive = count.recursive;
                    _fromRoot = count.fromRoot;
                }
				else
					throw new ArgumentException("<itemCount> element has invalid data");
			}
		}
		#endregion 

		#region IFilter Members

		public void Process(NotificationEntryList entries)
		{
            // Accepted entries are collected separately and copied back, which keeps their order
            // and removes every non-Created action.
            NotificationEntryList passed = new NotificationEntryList();
			for (int i = 0; i < entries.Count; i++)
			{
				NotificationEntry entry = entries[i];
				switch (entry.Action)
				{
                    case Action.Created:
                        {
                            if (Match(entry))
                                passed.Add(entry);
                        }
                        break;
                }
			}
            entries.Clear();
            entries.AddRange(passed);
		}

        private bool Match(NotificationEntry entry)
        {
            // With _fromRoot the entry's containing folder is counted. Otherwise the created
            // item's own path is used, which names a directory only when a folder was created.
            string testPath = (_fromRoot) ? entry.Path : System.IO.Path.Combine(entry.Path, entry.Name);
            DirectoryInfo d = new DirectoryInfo(testPath);
            // A created file is not a directory, so the count falls back to its parent folder.
            if (!d.Exists)
            {
                d = d.Parent;
                testPath = d.FullName;
            }

            long res;
            if (!_recursive)
            {
                // Non-recursive counts look only at the direct children of d.
                if (_includeFiles && _includeFolders)
                    res = d.GetFileSystemInfos().Length;
                else if (_includeFiles)
                    res = d.GetFiles().Length;
                else if (_includeFolders)
                    res = d.GetDirectories().Length;
                else
                {
                    Logger.Warn("ItemCount filter has invalid config: neither folder nor files are to be included into checking");
                    // With neither kind included, res becomes Int64.MaxValue so the entry always
                    // passes.
                    res = Int64.MaxValue;
                }
            }
            else
            {
                if (_includeFiles && _includeFolders)
                    res = GetRecursiveItemCount(testPath);
                else if (_includeFiles)
                    res = GetRecursiveFileCount(testPath);
                else if (_includeFolders)
                    res = GetRecursiveFolderCount(testPath);
                else
                {
                    Logger.Warn("ItemCount filter has invalid config: neither folder nor files are to be included into checking");
                    res = Int64.MaxValue;
                }
            }

            // Example: with _count 10, files only and non-recursive, a file created in a folder
            // now holding 10 files passes, while one holding 9 is dropped.
            return res >= _count;
        }

        /// <summary>
        /// Counts every entry at this level plus the whole contents of each subfolder. A folder
        /// with 2 files and 1 subfolder holding 3 files yields 3 + 3 = 6.
        /// </summary>
        private long GetRecursiveItemCount(string path)
        {
            FileSystemInfo[] d = new DirectoryInfo(path).GetFileSystemInfos();
            long l = d.Length;
            foreach (FileSystemInfo info in d)
            {
                if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    l += GetRecursiveItemCount(info.FullName);
                }
            }

            return l;
        }

        /// <summary>
        /// Adds 1 for each non-directory entry and recurses into directories without counting them,
        /// so the example above yields 5.
        /// </summary>
        private long GetRecursiveFileCount(string path)
        {
            FileSystemInfo[] d = new DirectoryInfo(path).GetFileSystemInfos();
            long l = 0;
            foreach (FileSystemInfo info in d)
            {
                if ((info.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                {
                    l += GetRecursiveFileCount(info.FullName);
                }
                else
                    l++;
            }

            return l;
        }

        /// <summary>
        /// Counts subfolders at every depth and no files, so the example above yields 1.
        /// </summary>
        private long GetRecursiveFolderCount(string path)
        {
            DirectoryInfo[] d = new DirectoryInfo(path).GetDirectories();
            long l = d.Length;
            foreach (FileSystemInfo info in d)
            {
                l += GetRecursiveFolderCount(info.FullName);
            }

            return l;
        }
		#endregion 

		#region FilterItemCountTypeConverter class

		internal sealed class FilterItemCountTypeConverter : ConfigTypeConverterBase<FilterItemCount, filter>
		{
			/// <summary>
			/// Writes every setting back, mapping _includeFolders onto the config's includeFolder
			/// member, and embeds the serialized &lt;itemCount&gt; element in the filter's Any
			/// slot.
			/// </summary>
			protected override filter ConvertToConfig(FilterItemCount item)
			{
				filter cf = new filter();
				cf.type = String.Format("{0}, {1}", item.GetType().FullName, item.GetType().Assembly.GetName().Name);
                itemCount cc = new itemCount();
				cc.count = item._count;
                cc.includeFiles = item._includeFiles;
                cc.includeFolder = item._includeFolders;
                cc.recursive = item._recursive;
                cc.fromRoot = item._fromRoot;

				using (MemoryStream ms = new MemoryStream())
				{
					XmlSerializer<itemCount> xs = new XmlSerializer<itemCount>();
					xs.Serialize(ms, cc);
					ms.Position = 0;
					System.Xml.XmlDocument d = new System.Xml.XmlDocument();
					d.Load(ms);
					cf.Any = d.DocumentElement;
				}

				return cf;
			}
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// The filter owns no timer or handles, so there is nothing to release.
		/// </summary>
		public void Dispose()
		{
		}

		#endregion
    }
}
