/*
 * Holds chosen days of the month for a property grid, whose converter offers 1 to 31 as choices.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	[TypeConverter(typeof (DayOfMonthCollectionTypeConverter))]
	[Editor(typeof (UITypeEditor), typeof (UITypeEditor))]
	sealed class DayOfMonthCollection : BindingList<int>
	{
		internal class DayOfMonthCollectionTypeConverter : Generic.ExpandableListTypeConverter
		{
			protected override Array GetValueList(Type itemType)
			{
				// Index i holds i + 1, so the choices run 1 to 31.
				int[] obj = new int[31];
				for (int i = 0; i < obj.Length; ++i)
					obj[i] = i + 1;

				return obj;
			}
		}

		public DayOfMonthCollection(IList<int> collection)
			: base(collection)
		{
		}

		public DayOfMonthCollection()
		{
		}

		public override string ToString()
		{
			StringBuilder sb = new StringBuilder();
			// Scanning 1..31 sorts the output, drops duplicates and skips out-of-range values:
			// {15, 3, 15} gives "3,15".
			for (int i = 1; i <= 31; ++i)
				if (Contains(i))
					sb.AppendFormat("{0},", i);

			return sb.ToString().TrimEnd(',');
		}
	}
}
