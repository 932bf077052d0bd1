/*
 * Holds the Mask items edited in the configurator and converts them to and from the XML masks
 * type, which carries an array of mask. Each item is converted separately through the
 * TypeConverter registered for Mask. The nested converter also supplies one property per item, so
 * a property grid can show each Mask as its own row that reads and writes the collection by
 * position.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

using DradaVio.FwdSvc2.Configurator.Generic;

using DradaVio.FwdSvc2.Config.Xml;

#endregion

namespace DradaVio.FwdSvc2.Configurator.Config
{
	[TypeConverter(typeof(MaskCollectionTypeConverter))]
	internal sealed class MaskCollection : ListWithDataErrorInfo<Mask>
	{
		public MaskCollection() {}
		public MaskCollection(IList<Mask> list) : base(list) {}

		/// <summary>
		/// An empty list shows the localized "None" text; otherwise it shows the count, so three
		/// masks display as "3".
		/// </summary>
		public override string ToString() 
		{ return Count == 0 ? SR.GetString("None") : Count.ToString(); }

		private sealed class MaskCollectionTypeConverter : TypeConverterBaseT<MaskCollection, masks>
		{
			protected override masks InternalConvert(MaskCollection source)
			{
				masks masks = null;
				// An empty collection converts to null rather than to an empty masks object.
				if (source.Count > 0)
				{
					TypeConverter converter = TypeDescriptor.GetConverter(typeof(Mask));
					masks = new masks();
					masks.mask = new mask[source.Count];
					for (int i = 0; i < source.Count; i++)
						masks.mask[i] = (mask) converter.ConvertFrom(source[i]);
				}
				return masks;
			}
			protected override MaskCollection InternalConvert(masks source)
			{
				MaskCollection masks = new MaskCollection();
				// A null masks or a null array yields an empty collection, never null.
				if (source != null && source.mask != null)
				{
					TypeConverter converter = TypeDescriptor.GetConverter(typeof(Mask));
					foreach (mask m in source.mask)
					{
						Mask mask = (Mask) converter.ConvertFrom(m);
						// Items that the Mask converter turns into null are dropped, so the result
						// can be shorter than the source array.
						if (mask!=null)
							masks.Add(mask);
					}
				}
				return masks;
			}

			public override bool GetPropertiesSupported(ITypeDescriptorContext context)
			{ return true; }

			public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
			{
				MaskCollection masks = (MaskCollection)value;

				//get the collection of properties
				List<MaskCollectionItemPropertyDescriptor> properties = new List<MaskCollectionItemPropertyDescriptor>();

				// Add one property for each item
				for (int i = 0; i < masks.Count; i++)
				{
					// Each descriptor stores only its index and is named "[0]", "[1]" and so on,
					// so it reads the current item on every call.
					MaskCollectionItemPropertyDescriptor cur = new MaskCollectionItemPropertyDescriptor(i);
					properties.Add(cur);
				}

				// Convert the list to a PropertyDescriptorCollection
				PropertyDescriptorCollection pdc = new PropertyDescriptorCollection(properties.ToArray());
				return pdc;
			}

			private sealed class MaskCollectionItemPropertyDescriptor : SimplePropertyDescriptor
			{
				private readonly int _index;

				public MaskCollectionItemPropertyDescriptor(int index)
					: base(typeof (MaskCollection), "[" + index + "]", typeof (Mask), null)
				{
					_index = index;
				}

				public override object GetValue(object component)
				{ MaskCollection masks = (MaskCollection) component; return masks[_index]; }
				public override void  SetValue(object component, object value)
				{ MaskCollection masks = (MaskCollection) component; masks[_index] = (Mask) value; }
			
				/// <summary>
				/// The shown number is one-based: index 0 displays as "#1".
				/// </summary>
				public override string DisplayName
				{ get { return string.Format("{0} #{1}", SR.GetString("DisplayName_Mask"), (_index+1)); } }
				public override string Description
				{ get { return SR.GetString("Description_Mask"); } }
			}
		}

		protected override string ErrorItemFormatString
		{ get { return SR.GetString("DataError_InvalidMask"); } }
	}
}
