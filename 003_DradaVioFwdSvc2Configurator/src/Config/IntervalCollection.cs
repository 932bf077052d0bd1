/*
 * Lets an ordered list of Interval values be edited with per-item validation, and converts it to
 * and from an interval[] array. The nested converter turns a null or empty array into an empty
 * collection, but turns an empty collection into null rather than a zero-length array.
 * IntervalListTypeConverter gives each list item a property descriptor whose label carries the
 * item's position.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DradaVio.FwdSvc2.Config.Xml;
using DradaVio.FwdSvc2.Configurator.Generic;

namespace DradaVio.FwdSvc2.Configurator.Config
{
    /// <summary>
    /// Conversion to and from interval[] goes through the nested converter below, which the
    /// attribute names.
    /// </summary>
    [TypeConverter( typeof(IntervalCollection.IntervalCollectionTypeConverter) )]
    sealed class IntervalCollection : ListWithDataErrorInfo<Interval>
    {
        public IntervalCollection() {}

        internal IntervalCollection(IList<Interval> collection) : base(collection) {}

        protected override string ErrorItemFormatString
        {
            // The error text is looked up from resources on each read.
            get { return SR.GetString("DataError_InvalidInterval"); }
        }

        internal class IntervalCollectionTypeConverter: TypeConverterBaseT<IntervalCollection, interval[]>
        {
            protected override IntervalCollection InternalConvert(interval[] source)
            {
                IntervalCollection newCollection = new IntervalCollection();

                // A null and a zero-length array both give an empty, non-null collection.
                if (source != null && source.Length > 0)
                {
                    Interval[] convertedIntervals = ConvertArray<interval, Interval>(source);
                    newCollection.AddRange(convertedIntervals);
                }
                return newCollection;
            }

            protected override interval[] InternalConvert(IntervalCollection source)
            {
                interval[] convertedIntervals = null;
                // An empty collection gives null, not an empty array, so an empty array
                // round-trips back as null.
                if (source.Count > 0)
                {
                    convertedIntervals = ConvertArray<Interval, interval>(source);
                }
                return convertedIntervals;
            }
        }

        internal sealed class IntervalListTypeConverter : ListTypeConverterBaseT<Interval>
        {
            protected override ListItemPropertyDescriptor GetItemPropertyDescriptor(int index)
            {
                return new IntervalListItemPropertyDescriptor(index);
            }

            sealed class IntervalListItemPropertyDescriptor : ListTypeConverterBaseT<Interval>.ListItemPropertyDescriptor
            {
                public IntervalListItemPropertyDescriptor(int index) : base(index) {}

                public override string DisplayName
                {
                    get
                    {
                        // _index counts from zero and the label counts from one, so the item at
                        // index 0 is shown as "<interval name> #1".
                        return string.Format( "{0} #{1}", SR.GetString( "DisplayName_Interval" ), _index + 1 );
                    }
                }

                public override string Description
                {
                    get
                    {
                        return SR.GetString("Description_Interval");
                    }
                }
            }
        }
    }
}
