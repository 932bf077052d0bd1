/*
 * Holds one boolean per kind of file-system change, each tagged with a FilterAttribute that names
 * the matching X.notifyFilter value, and every other member finds those tags by reflection.
 * ToString lists the checked kinds by display name for the property grid. GetError reports an
 * error when no tagged flag is set. The nested converter maps between a Changes object and an
 * array of notifyFilter values in both directions, and also exposes the flags as expandable child
 * rows, while the editor offers no drop-down or dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Reflection;
using System.Text;
using SC = DradaVio.FwdSvc2.Configurator.Config.Changes;
using X = DradaVio.FwdSvc2.Config.Xml;

namespace DradaVio.FwdSvc2.Configurator.Config {
	[Editor(typeof(SC.ChangesEditor), typeof(UITypeEditor)),
		TypeConverter(typeof(SC.ChangesTypeConverter))]
	internal sealed class Changes: Base {
		#region Attribute

		[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
		private sealed class FilterAttribute: System.Attribute {
			public readonly X.notifyFilter NotifyFilter;

			public FilterAttribute(X.notifyFilter filter) {
				NotifyFilter = filter;
			}
		}//FilterAttribute

		#endregion

		#region Private

		/// <summary>
		/// All flags start false, so a new Changes has nothing chosen and GetError reports an error
		/// until one is set.
		/// </summary>
		bool _attributes;
		bool _creationTime;
		bool _directoryName;
		bool _fileName;
		bool _lastAccess;
		bool _lastWrite;
		bool _security;
		bool _size;

		#endregion

		#region Property

		[DefaultValue(false)]
		[Attribute.LDisplayName("DisplayName_FileName")]
		[Filter(X.notifyFilter.fileName)]
		[Attribute.LDescription("Description_FileName")]
		public bool FileName {
			get { return _fileName; }
			set {
				_fileName= value;
				NotifyPropertyChange();
			}
		}//FileName

		[Filter(X.notifyFilter.directoryName)]
		[DefaultValue(false)]
		[Attribute.LDescription("Description_DirectoryName")]
		[Attribute.LDisplayName("DisplayName_DirectoryName")]
		public bool DirectoryName {
			get { return _directoryName; }
			set {
				_directoryName= value;
				NotifyPropertyChange();
			}
		}//DirectoryName

		[DefaultValue(false)]
		[Attribute.LDisplayName("DisplayName_Size")]
		[Filter(X.notifyFilter.size)]
		[Attribute.LDescription("Description_Size")]
		public bool Size {
			get { return _size; }
			set {
				_size= value;
				NotifyPropertyChange();
			}
		}//Size

		[Filter(X.notifyFilter.attributes)]
		[Attribute.LDescription("Description_Attributes")]
		[DefaultValue(false)]
		[Attribute.LDisplayName("DisplayName_Attributes")]
		public bool Attributes {
			get { return _attributes; }
			set {
				_attributes= value;
				NotifyPropertyChange();
			}
		}//Attributes

		[Filter(X.notifyFilter.creationTime)]
		[Attribute.LDescription("Description_CreationTime")]
		[Attribute.LDisplayName("DisplayName_CreationTime")]
		[DefaultValue(false)]
		public bool CreationTime {
			get { return _creationTime; }
			set {
				_creationTime= value;
				NotifyPropertyChange();
			}
		}//CreationTime

		[Attribute.LDisplayName("DisplayName_LastAccess")]
		[Attribute.LDescription("Description_LastAccess")]
		[DefaultValue(false)]
		[Filter(X.notifyFilter.lastAccess)]
		public bool LastAccess {
			get { return _lastAccess; }
			set {
				_lastAccess= value;
				NotifyPropertyChange();
			}
		}//LastAccess

		[DefaultValue(false)]
		[Attribute.LDescription("Description_LastWrite")]
		[Attribute.LDisplayName("DisplayName_LastWrite")]
		[Filter(X.notifyFilter.lastWrite)]
		public bool LastWrite {
			get { return _lastWrite; }
			set {
				_lastWrite= value;
				NotifyPropertyChange();
			}
		}//LastWrite

		[Attribute.LDescription("Description_Security")]
		[Attribute.LDisplayName("DisplayName_Security")]
		[DefaultValue(false)]
		[Filter(X.notifyFilter.security)]
		public bool Security {
			get { return _security; }
			set {
				_security= value;
				NotifyPropertyChange();
			}
		}//Security

		#endregion

		#region Function

		public override string ToString() {
			StringBuilder sb= new StringBuilder();
			// Includes every public instance property; the later true.Equals test keeps only
			// properties whose value is boolean true, and the index-parameter check skips
			// indexers, which GetValue with a null index list cannot read.
			PropertyInfo[] properties= GetType().GetProperties();
			if(properties != null) {
				// Keyed by MetadataToken so the text follows declaration order rather than the
				// unspecified order GetProperties returns; with FileName and Size checked the
				// result is their two display names joined by a comma and space.
				SortedList<int, string> list= new SortedList<int, string>();
				foreach(PropertyInfo property in properties)
					if(property.GetIndexParameters().Length == 0)
						if(true.Equals(property.GetValue(this, null))) {
							// Uses the display-name attribute only when exactly one is found;
							// otherwise it falls back to the plain property name.
							Attribute.LDisplayNameAttribute[] attributes= property.GetCustomAttributes(typeof(Attribute.LDisplayNameAttribute), false) as Attribute.LDisplayNameAttribute[];
							if(attributes != null && attributes.Length == 1)
								list.Add(property.MetadataToken, attributes[0].DisplayName);
							else
								list.Add(property.MetadataToken, property.Name);
						}
				foreach(string value in list.Values) {
					if(sb.Length == 0)
						sb.AppendFormat("{0}", value);
					else
						sb.AppendFormat(", {0}", value);
				}
			}
			if(sb.Length != 0)
				return sb.ToString();
			// With nothing checked, the grid shows the localized text stored under the key None.
			return SR.GetString("None");
		}

		protected override string GetError() {
			// Empty string means "no true flag found yet"; it becomes null at the first tagged
			// property that is true, so a null return means valid and anything else is replaced by
			// the error message.
			string result= string.Empty;
			PropertyInfo[] properties= GetType().GetProperties();
			foreach(PropertyInfo property in properties) {
				FilterAttribute attribute= System.Attribute.GetCustomAttribute(property, typeof(FilterAttribute)) as FilterAttribute;
				if(attribute != null) {
					if(true.Equals(property.GetValue(this, null))) {
						result= null;
						break;
					}
				}
			}
			if(result != null)
				result= SR.GetString("DataError_Changes");
			return result;
		}

		#endregion

		//Type converter.
		internal class ChangesTypeConverter: Generic.TypeConverterBaseT<X.notifyFilter[], Changes> {

			/// <summary>
			/// For each saved value, sets the first property whose tag matches to true; values with
			/// no matching property are skipped, and a repeated value just sets the same flag
			/// again.
			/// </summary>
			protected override Changes InternalConvert(X.notifyFilter[] source) {
				Changes changes= new Changes();
				foreach(X.notifyFilter value in source)
					foreach(PropertyInfo property in typeof(Changes).GetProperties()) {
						FilterAttribute attribute= System.Attribute.GetCustomAttribute(property, typeof(FilterAttribute)) as FilterAttribute;
						if(attribute != null && attribute.NotifyFilter == value) {
							property.SetValue(changes, true, null);
							break;
						}
					}
				return changes;
			}

			/// <summary>
			/// Collects the tag value of every tagged property that is true, in GetProperties
			/// order; returns null instead of an empty array when no flag is set.
			/// </summary>
			protected override X.notifyFilter[] InternalConvert(Changes source) {
				List<X.notifyFilter> filter= new List<X.notifyFilter>();
				foreach(PropertyInfo property in typeof(Changes).GetProperties())
					if(property.GetIndexParameters().Length == 0)
						if(true.Equals(property.GetValue(source, null))) {
							FilterAttribute attribute= System.Attribute.GetCustomAttribute(property, typeof(FilterAttribute)) as FilterAttribute;
							if(attribute != null) {
								filter.Add(attribute.NotifyFilter);
							}
						}
				if(filter.Count != 0)
					return filter.ToArray();
				return null;
			}

			/// <summary>
			/// Returns the object's own property descriptors, so the grid shows each flag as a
			/// child row carrying its display name and description attributes.
			/// </summary>
			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes) {
				return TypeDescriptor.GetProperties(value, attributes);
			}

			/// <summary>
			/// Returning true makes the grid offer the expand button that reveals those child rows.
			/// </summary>
			public override bool GetPropertiesSupported(ITypeDescriptorContext context) {
				return true;
			}
		}//ChangesTypeConverter

		//Changes editor.
		internal class ChangesEditor: UITypeEditor {
			/// <summary>
			/// No button or dialog is shown, so the flags can only be changed through the child
			/// rows.
			/// </summary>
			public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context) {
				return UITypeEditorEditStyle.None;
			}
		}//ChangesEditor
	}
}
