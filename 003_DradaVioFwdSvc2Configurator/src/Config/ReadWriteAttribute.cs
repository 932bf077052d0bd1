/*
 * Declares the marker attribute that tags a property with a default read-only flag, and the event
 * arguments that carry a new read-only mode to listeners.
 */
using System;

namespace DradaVio.FwdSvc2.Configurator.Config
{
	/// <summary>
	/// Class to mark properties as read-only or read/write depending on the value in TypeConverter.ReadOnly
	/// If TypeConverter.ReadOnly changed, value of IsReadOnly of this attribute change 
	/// provide it returns its opposite value 
	/// </summary>
	public class ReadWriteAttribute : System.Attribute
	{
		readonly bool _defaultReadOnly;

		public ReadWriteAttribute( bool defaultReadOnly )
		{
			_defaultReadOnly = defaultReadOnly;
		}

		bool DefaultReadOnly { get { return _defaultReadOnly; } }

        /// <summary>
        /// Two ReadWriteAttribute instances match only when their flags are equal, and
        /// AttributeCollection.Matches relies on this: a property tagged ReadWrite(true) matches a
        /// ReadWrite(true) probe but not a ReadWrite(false) one.
        /// </summary>
        public override bool Match( object obj )
        {
            ReadWriteAttribute rw = obj as ReadWriteAttribute;

            return
                (rw != null) &&
                (rw._defaultReadOnly == _defaultReadOnly);
        }
	}

	public class ReadWriteEventArgs : EventArgs
	{
		bool _readOnly;

		public ReadWriteEventArgs( bool readOnly )
		{
			_readOnly = readOnly;
		}

		public bool ReadOnly { get { return _readOnly; } }
	}
}
